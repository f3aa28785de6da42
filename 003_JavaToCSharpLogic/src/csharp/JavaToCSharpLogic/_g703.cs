
/// <summary>Generic type use found in the code, with its type parameters.</summary>
internal sealed class _g703
{
	private readonly string typeName;
	private readonly string argsAndOffset;
	private readonly System.Collections.ICollection typeParameters;
	private readonly string typeParameterNames;
	private readonly string importedName;

	public bool _g709 => typeParameters != null && typeParameters.Count > 0;
	public bool _g710 => importedName.Length > 0;

	public _g703(string typeName, string argsAndOffset, System.Collections.ICollection typeParameters, string typeParameterNames, string importedName)
	{
		this.typeName = typeName;
		this.argsAndOffset = argsAndOffset;
		this.typeParameters = typeParameters;
		this.typeParameterNames = typeParameterNames;
		this.importedName = importedName;
	}
}
