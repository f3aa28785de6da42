using System.Collections.Generic;

internal static partial class ExternalMethodsPhase2
{
    private static IReadOnlyList<string> _g254 => JavaLibraryConversion._g254;

    // the date helper call starting at start (its name at nameStart) yields the Java type: the calls chained onto it are converted
    private static void ReplaceDateTimeClassHelperMethodCall(ref string line, string javaTypeName, ref int start, ref int nameStart)
    {
        // Without a balanced argument list nothing changes, and start and nameStart keep the
        // values the caller passed.
        int open = line.IndexOf('(', nameStart);
        if (open == -1)
            return;
        int close = PatternMatchingHelperMethods.FindClosingBracket(line, open);
        if (close == -1)
            return;
        int end = close + 1;
        if (javaTypeName == "java.util.Date" || javaTypeName == "java.util.Calendar")
            JavaLibraryConversion.DateMethodIfChain(ref line, line.Substring(start, end - start), ref start, ref end);
        else
            JavaLibraryConversion._g290(ref line, javaTypeName, ref start, ref end);
        // end now lies past the converted chain, so the caller's next search starts after it.
        nameStart = end;
    }
}
