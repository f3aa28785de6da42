// LicenseInfo's members under the names the console and the desktop call them.
public static partial class LicenseInfo
{
    // The console's licence gate: required until LoadRegistration finds a valid registration.
    public static bool LicenseRequired => ConversionState.LicenseRequired;
    public static System.DateTime PremiumExpirationDate => ExpiryDate;

    // The text operation LicenseInfo's lines call, as the console gave it (ordinal).
    private static class TextHelper
    {
        public static bool Contains(string text, string value) => StringExtensions.Contains(text, value);
    }
}
