namespace Sharp_Conversion_Logic;

// The Free Edition notices (NoticeText) are encoded strings of this class.
public static partial class EncodedStrings
{
    /// <summary>
    /// Each notice comes from a numbered getter, and the numbers do not follow the order of the
    /// notices.
    /// </summary>
    public static string FreeEdition() => Get_string_17();
    public static string IsLimited() => Get_string_18();
    public static string LinesPerSnippet() => Get_string_19();
    public static string LinesPerFile() => Get_string_20();
    public static string PurchaseLicenseAt() => Get_string_15();
    public static string ProducedByFreeEdition() => Get_string_16();
}
