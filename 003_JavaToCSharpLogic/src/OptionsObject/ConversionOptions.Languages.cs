// The source/target language flags the passes read beside the options (also named Settings, ConverterOptions,
// LanguageOptions, TranslationSettings): this product converts Java to C#, fixed by ProductInfo.
public static partial class ConversionOptions
{
	/// <summary>
	/// These flags and the second set below read the same ProductInfo flags under two naming
	/// styles.
	/// </summary>
	public static bool SourceIsCSharp => ProductInfo.SourceIsCSharp;
	public static bool SourceIsVB => ProductInfo.SourceIsVB;
	public static bool SourceIsCpp => ProductInfo.SourceIsCPlus;
	public static bool TargetIsVB => ProductInfo.TargetIsVB;
	public static bool TargetIsJava => ProductInfo.TargetIsJava;
	public static bool TargetIsPython => ProductInfo.TargetIsPython;
	public static bool TargetIsCpp => ProductInfo.TargetIsCPlus;

	public static bool JavaSource => ProductInfo.SourceIsJava;
	public static bool CSharpSource => ProductInfo.SourceIsCSharp;
	public static bool VisualBasicSource => ProductInfo.SourceIsVB;
	public static bool CPlusSource => ProductInfo.SourceIsCPlus;
	/// <summary>
	/// No ProductInfo flag is read for a Python source, so this is always false.
	/// </summary>
	public static bool PythonSource => false;
	public static bool JavaTarget => ProductInfo.TargetIsJava;
	public static bool CSharpTarget => ProductInfo.TargetIsCSharp;
	public static bool VisualBasicTarget => ProductInfo.TargetIsVB;
	public static bool CPlusTarget => ProductInfo.TargetIsCPlus;
	public static bool PythonTarget => ProductInfo.TargetIsPython;

	/// <summary>
	/// The chain ends in CPlusCode, so the source reads as C++ whenever none of the Java, C# or VB
	/// flags is set.
	/// </summary>
	public static CodeKind SourceLanguage => JavaSource ? CodeKind.JavaCode : CSharpSource ? CodeKind.CSharpCode : VisualBasicSource ? CodeKind.VisualBasicCode : CodeKind.CPlusCode;
	/// <summary>
	/// CSharpTarget is tested first. Any target that is not C#, Java, VB or Python reads as C++.
	/// </summary>
	public static CodeKind TargetLanguage => CSharpTarget ? CodeKind.CSharpCode : JavaTarget ? CodeKind.JavaCode : VisualBasicTarget ? CodeKind.VisualBasicCode : PythonTarget ? CodeKind.PythonCode : CodeKind.CPlusCode;

	// Java class literals (Type.class) and Java library member names (length, size, Integer.valueOf ...) occur when Java is involved
	public static bool HandleClassLiterals => JavaSource;
	/// <summary>
	/// Unlike HandleClassLiterals, this also holds when Java is only the target.
	/// </summary>
	public static bool JavaLibraryNames => JavaSource || JavaTarget;
	// the converter emits DateTimeHelperClass (for System.currentTimeMillis) when it converts Java to .NET code
	public static bool DateTimeHelperAvailable => JavaSource && (CSharpTarget || VisualBasicTarget);
	// Python's string type is 'str'
	public static bool UsePythonStr => PythonSource || PythonTarget;
	// C++ names hold '::'; VB names match regardless of case (callers search case-sensitively when this is false)
	public static bool ColonInNames => CPlusSource;
	public static bool MatchCase => VisualBasicSource;
	// a VB program ("Imports ..." at its top) already names its namespaces
	public static bool IgnoreProgram => VisualBasicSource;
}
