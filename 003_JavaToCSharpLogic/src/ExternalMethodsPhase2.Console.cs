// The console and Runtime expression groups of TryConvertOtherExpressions: no converter for them exists elsewhere
internal static partial class ExternalMethodsPhase2
{
    // Runtime.getRuntime().availableProcessors() and .gc(); 'input' is not needed by these
    private static void TryConvertRuntimeExpressions(ref string line, bool input)
    {
        // Both the fully qualified and the simple receiver are tried, and only the exact text with
        // an empty argument list matches. A Runtime stored in a variable is left unchanged.
        foreach (string runtime in new[] { "java.lang.Runtime.getRuntime()", "Runtime.getRuntime()" })
        {
            // availableProcessors() becomes a property, so the call's parentheses disappear:
            // "Runtime.getRuntime().availableProcessors()" becomes
            // "System.Environment.ProcessorCount".
            line = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(line,
                runtime + ".availableProcessors()", "System.Environment.ProcessorCount", true, true);
            line = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(line,
                runtime + ".gc()", "System.GC.Collect()", true, true);
        }
    }

    // System.out.flush() / System.err.flush()
    private static void TryConvertExpressionGroup2(ref string line, ConsoleCandidates consoleCandidates)
    {
        // When the candidate flags show that out or err may be reachable without the System
        // prefix, the bare call is first rewritten to its System form. The unconditional
        // replacements below then convert it in the same pass.
        if (consoleCandidates.System || consoleCandidates.Out)
            line = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(line, "out.flush()", "System.out.flush()", false, true);
        if (consoleCandidates.System || consoleCandidates.Err)
            line = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(line, "err.flush()", "System.err.flush()", false, true);
        // These must run after the qualifying steps above; otherwise a bare "out.flush()" would be
        // qualified but never turned into Console.Out.Flush().
        line = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(line, "System.out.flush()", "System.Console.Out.Flush()", true, true);
        line = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(line, "System.err.flush()", "System.Console.Error.Flush()", true, true);
    }

    // a reader of the console: new BufferedReader(new InputStreamReader(System.in)) -> System.Console.In
    private static void TryConvertExpressionGroup7(ref string line, ConsoleCandidates consoleCandidates)
    {
        // A bare "in" is qualified only when the candidate flags allow it, so the list below
        // matches it.
        if (consoleCandidates.System || consoleCandidates.In)
            line = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(line, "InputStreamReader(in)", "InputStreamReader(System.in)", false, true);
        // The BufferedReader wrappers come before the plain InputStreamReader forms. Replacing the
        // inner reader first would leave "new BufferedReader(System.Console.In)", which no entry
        // matches.
        foreach (string reader in new[] { "new java.io.BufferedReader(new java.io.InputStreamReader(System.in))", "new BufferedReader(new InputStreamReader(System.in))",
            "new java.io.InputStreamReader(System.in)", "new InputStreamReader(System.in)" })
        {
            line = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(line, reader, "System.Console.In", true, true);
        }
    }

    // number reads of a console Scanner: new Scanner(System.in).nextInt() -> int.Parse(System.Console.ReadLine())
    private static void TryConvertExpressionGroup14(ref string line, ConsoleCandidates consoleCandidates)
    {
        if (consoleCandidates.System || consoleCandidates.In)
            line = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(line, "Scanner(in)", "Scanner(System.in)", false, true);
        // Only a read call written directly on the constructor matches. A Scanner kept in a
        // variable is not converted here.
        foreach (string scanner in new[] { "new java.util.Scanner(System.in)", "new Scanner(System.in)" })
        {
            // "int n = new Scanner(System.in).nextInt();" becomes "int n =
            // int.Parse(System.Console.ReadLine());", which reads a whole line instead of one
            // token.
            line = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(line, scanner + ".nextInt()", "int.Parse(System.Console.ReadLine())", true, true);
            line = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(line, scanner + ".nextLong()", "long.Parse(System.Console.ReadLine())", true, true);
            line = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(line, scanner + ".nextDouble()", "double.Parse(System.Console.ReadLine())", true, true);
        }
    }
}
