namespace Sharp_Conversion_Logic;

// The Free Edition nag's names for its notices (the desktop's Sharp_Conversion_Logic.EncodedStrings: Get_string_N is _g(1253 + N)).
public static partial class EncodedStrings
{
    /// <summary>
    /// With N equal to the _g number minus 1253, these are notices 15 and 17.
    /// </summary>
    public static string _g1268() => PurchaseLicenseAt();
    public static string _g1270() => FreeEdition();
}
