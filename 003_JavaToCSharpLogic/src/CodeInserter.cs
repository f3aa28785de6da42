/// <summary>
/// Holds static fields that any code can read or overwrite at any time, such as the current file
/// name and the conversion-mode flags.
/// </summary>
public static class CodeInserter
{
    public static string ProductId = "";
    public static string CodeText = "";
    public static string CurrentFileName;
    public static bool GetComboActions = true;
    public static bool IsProjectConversion;
    public static bool IsFileConversion;
    public static bool LineLimitExceeded;
}
