/*
 * Holds the stored registration (user name, licence code and registration time) and decides
 * whether it is valid and when it expires. LoadRegistration reads the settings store at startup
 * and rejects and clears invalid or blocked names. It clears ConversionState.LicenseRequired only
 * when the code has a known term and the licence hasn't expired. Register and ClearRegistration
 * write and delete the same three settings. Unregister also sets a persistent unregistered flag
 * that makes later loads and CanRegister refuse. ExpiryDate and IsExpired both combine the
 * registration time, the term from ServerData and any renewal time.
 */
using System;
using System.Diagnostics;

public static partial class LicenseInfo
{
    /// <summary>
    /// Sentinel meaning no registration. IsRegistered treats it like an empty name.
    /// </summary>
    private const string MissingUserName = "missing";

    /// <summary>
    /// Registration time in DateTime ticks. It is 0 after clearing and until it is read from
    /// settings.
    /// </summary>
    private static long _registrationTicks;

    private static string _userName = "";
    private static string _licenseCode = "";

    public static bool IsRegistered => _userName.Length > 0 && _userName != MissingUserName;

    [DebuggerHidden]
    public static string UserName => _userName;

    [DebuggerHidden]
    public static string LicenseCode => _licenseCode;

    public static bool Loaded { get; private set; }

    [DebuggerHidden]
    public static void Unregister()
    {
        // The blocked name is stored before clearing, so IsValidUserName rejects the same name on
        // later checks.
        SettingsStore.SetBool(ProductStrings.UnregisteredKey(), true);
        SettingsStore.SetString(ProductStrings.BlockedUserNameKey(), _userName);
        ClearRegistration();
    }

    [DebuggerHidden]
    public static bool IsUnregistered => SettingsStore.GetBool(ProductStrings.UnregisteredKey(), false);

    [DebuggerHidden]
    private static void ClearRegistration()
    {
        // Uses the sentinel rather than an empty name; either way IsRegistered becomes false.
        _userName = MissingUserName;
        _licenseCode = "";
        _registrationTicks = 0L;
        SettingsStore.Delete(ProductStrings.UserNameKey());
        SettingsStore.Delete(ProductStrings.LicenseCodeKey());
        SettingsStore.Delete(ProductStrings.RegistrationDateKey());
    }

    [DebuggerHidden]
    public static void LoadRegistration(out string invalidUserName)
    {
        invalidUserName = "";
        Loaded = true;
        _licenseCode = SettingsStore.GetString(ProductStrings.LicenseCodeKey(), "");
        // A missing user-name setting reads as the sentinel, so a fresh install returns at once
        // and LicenseRequired is not cleared.
        _userName = SettingsStore.GetString(ProductStrings.UserNameKey(), MissingUserName);

        if (_userName == MissingUserName)
            return;

        // With the unregistered flag set, the stored name is kept but the licence stays required.
        if (IsUnregistered)
            return;

        if (!IsValidUserName(_userName, _licenseCode))
        {
            invalidUserName = _userName;
            ClearRegistration();
            return;
        }

        // For a code with no known term, the registration stays loaded, but LicenseRequired isn't
        // cleared and the registration time isn't read.
        if (!ServerData.TryGetLicenseMonths(_licenseCode, out _))
            return;

        _registrationTicks = SettingsStore.GetLong(ProductStrings.RegistrationDateKey(), 0L);

        if (IsExpired)
            return;

        ConversionState.LicenseRequired = false;
    }

    [DebuggerHidden]
    public static void Register(string userName, string licenseCode)
    {
        _userName = userName;
        _licenseCode = licenseCode;
        // The term is counted from the moment of registering.
        _registrationTicks = DateTime.Now.Ticks;
        SettingsStore.SetString(ProductStrings.UserNameKey(), _userName);
        SettingsStore.SetString(ProductStrings.LicenseCodeKey(), _licenseCode);
        SettingsStore.SetLong(ProductStrings.RegistrationDateKey(), _registrationTicks);
    }

    [DebuggerHidden]
    private static bool IsCodeInRange(string userName, string licenseCode)
    {
        ServerData.GetCodeRange(userName, out var minimum, out var maximum);
        // A missing range (minimum or maximum zero or less) or a non-numeric code passes. A
        // numeric code must lie within the inclusive range: with a range of 100 to 200, 150 passes
        // and 250 fails.
        return minimum <= 0 || maximum <= 0 || !int.TryParse(licenseCode, out var code) || code >= minimum && code <= maximum;
    }

    [DebuggerHidden]
    private static bool IsValidUserName(string userName, string licenseCode)
    {
        // Checks run in this order: empty name, locally blocked name, server-blocked name, then
        // customer validity.
        if (userName.Length == 0)
            return false;

        if (SettingsStore.GetString(ProductStrings.BlockedUserNameKey(), "") == userName)
            return false;

        if (ServerData.IsBlocked(userName, licenseCode))
        {
            // Recording a server-blocked name in the settings makes the local check reject it on
            // later calls as well.
            SettingsStore.SetString(ProductStrings.BlockedUserNameKey(), userName);
            return false;
        }

        return ConverterInfo.IsValidCustomer(userName);
    }

    [DebuggerHidden]
    public static DateTime ExpiryDate
    {
        get
        {
            if (IsRegistered)
            {
                var renewalTicks = ServerData.GetRenewalTicks(_userName, out _, out _, out var hasFixedTerm);
                if (renewalTicks > 0L)
                {
                    if (_licenseCode == "13720" && TextHelper.Contains(_userName, "83113HQ"))
                        return new DateTime(2026, 11, 4);

                    // The month is measured from the current date, so its length varies between 28
                    // and 31 days.
                    var oneMonth = DateTime.Now.AddMonths(1).Ticks - DateTime.Now.Ticks;
                    // If registration came before the renewal time plus one month, the term runs
                    // from registration; otherwise it runs from the renewal plus one month. For
                    // example, with a 12-month term: registered two weeks after renewal gives
                    // registration plus 12 months, and registered three months after gives renewal
                    // plus 13 months.
                    if (_registrationTicks < renewalTicks + oneMonth)
                        return new DateTime(_registrationTicks + LicenseDurationTicks);

                    return new DateTime(renewalTicks + oneMonth + LicenseDurationTicks);
                }

                // Without renewal data only fixed-term licences get a date. All others return
                // MinValue, which ExpiryText turns into an empty string.
                if (hasFixedTerm)
                    return new DateTime(_registrationTicks + LicenseDurationTicks);
            }

            return DateTime.MinValue;
        }
    }

    [DebuggerHidden]
    public static string ExpiryText
    {
        get
        {
            var expiryDate = ExpiryDate;
            if (expiryDate == DateTime.MinValue)
                return "";

            if (IsExpired)
                return "Your Premium Edition license expired on " + expiryDate.ToLongDateString() + ".";

            return "Your Premium Edition license expires on " + expiryDate.ToLongDateString() + ".";
        }
    }

    /// <summary>
    /// Converts the code's term in months into ticks measured from now. An unknown code gives 0, so
    /// the expiry falls at the registration time.
    /// </summary>
    private static long LicenseDurationTicks
    {
        get
        {
            if (ServerData.TryGetLicenseMonths(_licenseCode, out var months))
                return DateTime.Now.AddMonths(months).Ticks - DateTime.Now.Ticks;

            return 0L;
        }
    }

    [DebuggerHidden]
    public static bool IsExpired
    {
        get
        {
            if (IsRegistered)
            {
                // expiryTicks adds one day beyond the term. It is used on the registration-based
                // paths but not on the renewal-based one.
                var oneDay = DateTime.Now.AddDays(1d).Ticks - DateTime.Now.Ticks;
                var expiryTicks = _registrationTicks + LicenseDurationTicks + oneDay;
                var renewalTicks = ServerData.GetRenewalTicks(_userName, out var isPerpetual, out var isCancelled, out _);

                if (renewalTicks > 0L)
                {
                    if (_licenseCode == "13720" && TextHelper.Contains(_userName, "83113HQ"))
                        return DateTime.Now.Ticks > new DateTime(2026, 11, 4).Ticks;

                    var oneMonth = DateTime.Now.AddMonths(1).Ticks - DateTime.Now.Ticks;
                    if (_registrationTicks < renewalTicks + oneMonth)
                    {
                        if (DateTime.Now.Ticks > expiryTicks)
                            return true;
                    }
                    else if (DateTime.Now.Ticks > renewalTicks + oneMonth + LicenseDurationTicks)
                    {
                        return true;
                    }
                }
                else
                {
                    // Without renewal data, the checks run in this order: a build made after
                    // expiry counts as expired even for a perpetual licence, then perpetual wins,
                    // then cancellation, then the current date.
                    if (AppCore.BuildTicks > expiryTicks)
                        return true;

                    if (isPerpetual)
                        return false;

                    if (isCancelled)
                        return true;

                    if (DateTime.Now.Ticks > expiryTicks)
                        return true;
                }
            }

            return false;
        }
    }

    [DebuggerHidden]
    public static bool CanRegister(string userName, string licenseCode)
    {
        // Refuses when the unregistered flag is set, the code has no known term, the name fails
        // validation, or the code is outside the user's range.
        if (IsUnregistered)
            return false;

        if (!ServerData.TryGetLicenseMonths(licenseCode, out _))
            return false;

        return IsValidUserName(userName, licenseCode) && IsCodeInRange(userName, licenseCode);
    }
}
