public static partial class ProductInfo
{
    /// <summary>
    /// Each flag is a get-only property fixed by its initializer. Of the eleven product flags only
    /// IsJavaToCSharp is true.
    /// </summary>
    public static bool IsInstantCSharp { get; } = false;

    public static bool IsCPlusToCSharp { get; } = false;

    public static bool IsJavaToCSharp { get; } = true;

    public static bool IsInstantVB { get; } = false;

    public static bool IsCSharpToJava { get; } = false;

    public static bool IsCPlusToJava { get; } = false;

    public static bool IsCSharpToCPlus { get; } = false;

    public static bool IsJavaToCPlus { get; } = false;

    public static bool IsCPlusToPython { get; } = false;

    public static bool IsJavaToPython { get; } = false;

    public static bool IsCSharpToPython { get; } = false;

    /// <summary>
    /// Of the four source flags only SourceIsJava is true, and there is no source flag for Python.
    /// </summary>
    public static bool SourceIsVB { get; } = false;

    public static bool SourceIsCPlus { get; } = false;

    public static bool SourceIsJava { get; } = true;

    public static bool SourceIsCSharp { get; } = false;

    /// <summary>
    /// Of the five target flags only TargetIsCSharp is true.
    /// </summary>
    public static bool TargetIsVB { get; } = false;

    public static bool TargetIsCPlus { get; } = false;

    public static bool TargetIsJava { get; } = false;

    public static bool TargetIsCSharp { get; } = true;

    public static bool TargetIsPython { get; } = false;

    /// <summary>
    /// Static initializers in this declaration run in text order, so these combined flags see the
    /// source and target values only because those are declared above them. With the current
    /// values, InvolvesJava and InvolvesCSharp are true and the other two are false.
    /// </summary>
    public static bool InvolvesVB { get; } = SourceIsVB || TargetIsVB;

    public static bool InvolvesCPlus { get; } = SourceIsCPlus || TargetIsCPlus;

    public static bool InvolvesJava { get; } = SourceIsJava || TargetIsJava;

    public static bool InvolvesCSharp { get; } = SourceIsCSharp || TargetIsCSharp;

    /// <summary>
    /// These are fixed and do not consult the flags above, so changing the flags leaves them at
    /// CSharpCode and JavaCode.
    /// </summary>
    public static CodeKind PrimaryCodeKind => CodeKind.CSharpCode;
    public static CodeKind SecondaryCodeKind => CodeKind.JavaCode;

    // Config title field
    public static string SourceLanguageName
    {
        get
        {
            // The first true flag wins, so with only SourceIsJava set this returns "Java"; any
            // other source gets an empty string.
            if (SourceIsCSharp)
            {
                return "C#";
            }
            else if (SourceIsVB)
            {
                return "VB";
            }
            else if (SourceIsJava)
            {
                return "Java";
            }
            else if (SourceIsCPlus)
            {
                return "C++";
            }
            else
            {
                return "";
            }
        }
    }

    // Source Output title field
    public static string TargetLanguageName
    {
        get
        {
            // If two target flags were set, the earlier branch would win; currently this returns
            // "C#".
            if (TargetIsCSharp)
            {
                return "C#";
            }
            else if (TargetIsVB)
            {
                return "VB";
            }
            else if (TargetIsJava)
            {
                return "Java";
            }
            else if (TargetIsCPlus)
            {
                return "C++";
            }
            else if (TargetIsPython)
            {
                return "Python";
            }
            else
            {
                return "";
            }
        }
    }

    // File extensions
    public static string SourceFileExtension
    {
        get
        {
            // There is no branch for a C++ source, so it would get an empty extension; the current
            // Java source gives ".java".
            if (SourceIsCSharp)
            {
                return ".cs";
            }
            else if (SourceIsVB)
            {
                return ".vb";
            }
            else if (SourceIsJava)
            {
                return ".java";
            }
            else
            {
                return "";
            }
        }
    }

    // Source Output file extension field
    public static string TargetFileExtension
    {
        get
        {
            if (TargetIsCSharp)
            {
                return ".cs";
            }
            else if (TargetIsVB)
            {
                return ".vb";
            }
            else if (TargetIsJava)
            {
                return ".java";
            }
            else if (!TargetIsCPlus && TargetIsPython)
            {
                // This is reached only when the three flags above are false; a C++ target gets an
                // empty extension.
                return ".py";
            }
            else
            {
                return "";
            }
        }
    }

    // File conversions
    public static string SourceProjectExtension
    {
        get
        {
            // Only C# and VB sources have a project extension, so the current Java source yields
            // an empty string.
            if (SourceIsCSharp)
            {
                return ".csproj";
            }
            else if (SourceIsVB)
            {
                return ".vbproj";
            }
            else
            {
                return "";
            }
        }
    }

    // Source Output file conversions
    public static string TargetProjectExtension
    {
        get
        {
            // With TargetIsCSharp set this gives ".csproj"; any target other than C# or VB gets an
            // empty string.
            if (TargetIsCSharp)
            {
                return ".csproj";
            }
            else if (TargetIsVB)
            {
                return ".vbproj";
            }
            else
            {
                return "";
            }
        }
    }
}
