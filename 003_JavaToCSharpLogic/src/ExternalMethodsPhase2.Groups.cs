// The one-argument expression groups of TryConvertOtherExpressions: the Java library converters that nothing else
// reaches, in their declaration order (Objects first, then ConversionAndIOExtractedMembers).
internal static partial class ExternalMethodsPhase2
{
    /// <summary>
    /// Each group passes the line by ref, so the callee's rewrite becomes the caller's line. Group
    /// 1 is the only one that calls a method of this class itself; the others hand the line to
    /// ConversionAndIOExtractedMembers.
    /// </summary>
    private static void TryConvertExpressionGroup1(ref string line) => TryConvertObjectsClassMethodCalls(ref line);
    private static void TryConvertExpressionGroup3(ref string line) => ConversionAndIOExtractedMembers.ConvertBigIntegerClassMethods(ref line);
    private static void TryConvertExpressionGroup4(ref string line) => ConversionAndIOExtractedMembers.ConvertBigDecimalClassMethods(ref line);
    private static void TryConvertExpressionGroup5(ref string line) => ConversionAndIOExtractedMembers.ConvertDateTimeDayOfWeekMonthCalendarMethods(ref line);
    private static void TryConvertExpressionGroup6(ref string line) => ConversionAndIOExtractedMembers.ConvertObsoleteDateTimeConversionDurationUsage(ref line);
    /// <summary>
    /// Hex, binary and octal string conversions are three separate groups, each running one pass of
    /// its own.
    /// </summary>
    private static void TryConvertExpressionGroup8(ref string line) => ConversionAndIOExtractedMembers.ConvertToHexString(ref line);
    private static void TryConvertExpressionGroup9(ref string line) => ConversionAndIOExtractedMembers.ConvertToBinaryString(ref line);
    private static void TryConvertExpressionGroup10(ref string line) => ConversionAndIOExtractedMembers.ConvertToOctalString(ref line);
    private static void TryConvertExpressionGroup11(ref string line) => ConversionAndIOExtractedMembers.ConvertLocalDateTimeParseMethod(ref line);
    private static void TryConvertExpressionGroup12(ref string line) => ConversionAndIOExtractedMembers.ConvertUnusualToStringMethodsUsage(ref line);
    /// <summary>
    /// The numbering skips 2, 7 and 14. Those groups also take the console candidate flags and are
    /// declared with the console conversions.
    /// </summary>
    private static void TryConvertExpressionGroup13(ref string line) => ConversionAndIOExtractedMembers.ConvertJavaPrimitivesWrapperClassConstants(ref line);
}
