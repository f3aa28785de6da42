// The main window's product facts that the snippet conversion and the option groups read (the library's ProductInfo).
internal static class WinMain
{
    public static string Language => ProductInfo.SourceLanguageName;
    public static bool codeConvertToCPP => ProductInfo.TargetIsCPlus;
    public static bool codeConvertToCppFile => ProductInfo.TargetIsCPlus;
    public static bool codeUpdateCPPCode => ProductInfo.SourceIsCPlus;
    public static bool codeUpdateCppFileCode => ProductInfo.SourceIsCPlus;
    public static bool codeUpdateNetToJavaCode => ProductInfo.IsCSharpToJava;
    public static bool codeUsePackageAndFileOptions => ProductInfo.TargetIsJava;
}
