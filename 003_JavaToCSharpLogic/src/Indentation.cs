// One indent level of the output (tab or TabSize spaces, per the options).
public static class Indentation
{
    /// <summary>
    /// All three names return the same unit read from the current options.
    /// </summary>
    public static string IndentUnit => Options.Current.IndentUnit;
    public static string Comment_Modifier => IndentUnit;
    public static string IndentString => IndentUnit;
}
