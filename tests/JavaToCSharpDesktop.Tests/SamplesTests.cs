using Xunit;

namespace JavaToCSharpDesktop.Tests;

// The desktop's samples (Samples.GetSourceAndTarget: a Java source and the C# target this converter gives),
// converted in snippet mode through the library's PassConverter, compared line by line (whitespace at line ends aside).
public class SamplesTests
{
    // the samples whose rules the library converts to their targets; not converted (README, known limits): Annotations
    // (annotation type members), AnonymousInnerClasses and FunctionalInterfaces (functional interfaces to delegates), Records
    // (record accessor calls), FileHandling (the java.io stream constructors and calls)
    private static readonly Sample[] Converted = { Sample.GenericClasses, Sample.Collections, Sample.Enums, Sample.GenericMethods, Sample.Inheritance, Sample.Interfaces, Sample.PatternMatching, Sample.SwitchExpressions };

    /// <summary>
    /// CRLF and lone CR both become LF and line ends are trimmed, so a target saved with Windows
    /// line ends still matches; leading indentation still counts.
    /// </summary>
    private static string[] Lines(string code) => code.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n').Select(line => line.TrimEnd()).ToArray();

    [Fact]
    public void SamplesConvertToTheirTargets()
    {
        // Every mismatch is collected before the one assert, so a failing run shows all failing
        // samples with their converted text, not just the first.
        List<string> mismatches = new List<string>();
        foreach (Sample sample in Converted)
        {
            Samples.GetSourceAndTarget(sample, out string source, out string target);
            // The empty file name goes with snippet mode; no sample is converted as a named file.
            string[] converted = Lines(PassConverter.Convert(source, true, ""));
            if (!converted.SequenceEqual(Lines(target)))
                mismatches.Add(sample + ":\n" + string.Join("\n", converted));
        }
        Assert.True(mismatches.Count == 0, string.Join("\n\n", mismatches));
    }
}
