namespace Source.Convert;

internal sealed partial class DeclarationRegistry {
	/// <summary>Whether the current type declares a method with the name (methods are recorded with the fields, marked by their header) (h10c).</summary>
	public override bool _g1637(string name) => base._g1637(name) || DeclaresMethod(Copyright_LorriVik_g2331._g2332._g1433, name);
}
