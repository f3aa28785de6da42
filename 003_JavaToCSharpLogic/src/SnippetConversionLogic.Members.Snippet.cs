// The desktop's name for the converted code (QuickConvert reads conversionLogic.convertedCode).
public sealed partial class SnippetConversionLogic
{
    public string convertedCode => ConvertedCode;
}
