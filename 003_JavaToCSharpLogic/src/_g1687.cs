/// <summary>A code line as it was before a statement is inserted ahead of it, with the position where its statement starts (after indentation and any control header on the same line).</summary>
internal sealed record _g1687(string OriginalLine, int StatementStart);
