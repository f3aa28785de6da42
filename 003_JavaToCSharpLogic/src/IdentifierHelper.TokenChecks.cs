// Members used under the names Identifiers, IdentifierIdentifier, TokenExtractor, SyntaxHelper and NameValidation.
public static partial class IdentifierHelper
{
    // the declarator name in "x = 5" or "values[]" -> "x", "values"
    public static string GetVarName(string text, int position) => GetIdentifierAt(text, position);

    // the member name after a '.' up to the next token or character: "map(x -> x)" -> "map"
    public static string GetStringBeforeTokenOrCharacter(string text, int position) => GetIdentifierAt(text, position);

    // TokenExtractor name: the identifier at position
    public static string ExtractToken(string text, int position) => GetIdentifierAt(text, position);

    // an operand that can take a member access without parentheses: a name chain, call, literal or "new" expression
    public static bool IsSimpleOperand(string text)
    {
        string operand = text.Trim();
        // && binds tighter than ||. Empty text is rejected, and so is text starting with "!-+~("
        // unless the whole operand is parenthesised, e.g. "-x" fails while "(a + b)" goes on to
        // the check below.
        if (operand.Length == 0 || "!-+~(".IndexOf(operand[0]) > -1 && !JavaToCSharpLogic.ExpressionHelperClass.IsEnclosedInParens(operand))
            return false;
        // The operand must be exactly one expression: "a.b(c)" passes and "a + b" fails.
        return JavaToCSharpLogic.ExpressionHelperClass.GetFollowingExpression(operand, -1, JavaToCSharpLogic.EndPoint.None) == operand;
    }

    // true if the name at index continues an identifier (or, with includePeriods, a qualified name) before or after it
    public static bool IsPartOfLongerName(string text, int index, string name, bool includePeriods)
    {
        // A preceding '@' counts, so "Override" in "@Override" is part of a longer name.
        if (index > 0 && (IsIdentifierChar(text[index - 1]) || text[index - 1] == '@' || (includePeriods && text[index - 1] == '.')))
            return true;
        int after = index + name.Length;
        // A trailing '.' counts only before an identifier start, so "Name.length" extends the name
        // and "Name." does not.
        return after < text.Length && (IsIdentifierChar(text[after]) || (includePeriods && text[after] == '.' && after + 1 < text.Length && IsIdentifierStartChar(text[after + 1])));
    }

    // the simple name can stand for the qualified one when its package (or the type itself) was imported
    public static bool IsImportedTypeName(string name, string qualifiedName)
    {
        int lastDot = qualifiedName.LastIndexOf('.');
        // Either a package import ("java.util") or a single-type import ("java.util.List") is
        // accepted for "List".
        return lastDot > -1 && qualifiedName.Substring(lastDot + 1) == name
            && (KnownNamespaces.Contains(qualifiedName.Substring(0, lastDot)) || KnownNamespaces.Contains(qualifiedName));
    }

    // the kind of a type token: the primitive/string types by their Java or C# names, other keywords as Keyword
    internal static JavaVariableType IdentifyToken(string token)
    {
        switch (token.Trim())
        {
            // Java byte is signed, so it and sbyte share SByte. char and boolean fall through to
            // the keyword test.
            case "byte": case "sbyte": case "Byte": case "SByte": return JavaVariableType.SByte;
            case "short": case "Short": return JavaVariableType.Short;
            case "int": case "Integer": return JavaVariableType.Int;
            case "long": case "Long": return JavaVariableType.Long;
            case "float": case "Float": return JavaVariableType.Float;
            case "double": case "Double": return JavaVariableType.Double;
            case "string": case "String": return JavaVariableType.String;
        }
        return Keywords.IsJavaKeyword(token) || Keywords.IsCSharpKeyword(token) ? JavaVariableType.Keyword : JavaVariableType.None;
    }

    // SyntaxHelper / NameValidation names
    public static bool IsLetter(char character) => IsIdentifierLetter(character);

    /// <summary>
    /// separatorIndex gives the position of the period when there is one.
    /// </summary>
    public static bool TryGetPrecedingSeparator(string text, int position, out int separatorIndex) => IsPrecededByPeriod(text, position, out separatorIndex);

    public static string GetWordEndingAt(string text, int position) => GetIdentifierBefore(text, position);

    public static bool IsValidName(string name) => IsValidIdentifier(name);

    // names used by DataTypeHelperClass
    public static string ReadWord(string text, int position) => GetIdentifierAt(text, position);

    public static bool IsIdentifierStart(char character) => IsIdentifierStartChar(character);

    public static bool IsWordChar(char character) => IsIdentifierChar(character);
}
