/// <summary>A type parameter of a declared generic type, with its 'extends' bound.</summary>
internal sealed record _g1482(string Name, string Bound);
