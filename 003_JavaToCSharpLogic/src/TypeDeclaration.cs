/// <summary>A type declared in the converted output: its name and the qualifier written before it.</summary>
internal sealed record TypeDeclaration(string Name, string Qualifier);
