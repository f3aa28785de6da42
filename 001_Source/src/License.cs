/*
 * Keeps the license key, license code and activation time in memory and in UserSettings, and
 * decides whether the paid edition is unlocked. Initialize loads the stored values and sets
 * AppEdition.IsFreeEdition to false only when the key is present, not revoked, well formed, has a
 * month count and is not expired; an invalid key is cleared and returned through rejectedKey.
 * Activate stores a new key, code and the current time, while CanActivate runs the revocation,
 * month and range checks without changing any license field. Revoke saves the key as revoked and
 * clears the rest, so later Initialize and CanActivate calls refuse. ExpirationDate and IsExpired
 * branch the same way on the key's own expiration ticks.
 */
using System;
using System.Diagnostics;

internal static class License
{
	/// <summary>
	/// Sentinel written by ClearLicense; HasLicenseKey treats it, like an empty key, as no license.
	/// </summary>
	private const string MissingKey = "missing";

	/// <summary>
	/// Ticks from Activate, or reloaded by Initialize only after the key and month checks pass;
	/// zero otherwise.
	/// </summary>
	private static long activationTicks;
	private static string licenseKey = "";
	private static string licenseCode = "";

	public static bool HasLicenseKey 
	{
		get
		{
			return licenseKey.Length > 0 && licenseKey != MissingKey;
		}
	}

	[DebuggerHidden]
	public static string LicenseKey
	{
		get { return licenseKey; }
	}

	[DebuggerHidden]
	public static string LicenseCode
	{
		get { return licenseCode; }
	}

	[DebuggerHidden]
	public static void Revoke()
	{
		UserSettings.SetBool(SettingKeys.LicenseRevoked(), true);
		UserSettings.SetString(SettingKeys.RevokedLicenseKey(), licenseKey);
		// Runs after the key is saved, because it overwrites licenseKey with MissingKey.
		ClearLicense();
	}

	[DebuggerHidden]
	public static bool IsRevoked
	{
		get { return UserSettings.GetBool(SettingKeys.LicenseRevoked(), false); }
	}

	[DebuggerHidden]
	private static void ClearLicense()
	{
		licenseKey = MissingKey;
		licenseCode = "";
		activationTicks = 0;

		UserSettings.Remove(SettingKeys.LicenseKey());
		UserSettings.Remove(SettingKeys.LicenseCode());
		UserSettings.Remove(SettingKeys.ActivationTicks());
	}

	public static bool Initialized { get; private set; }

	[DebuggerHidden]
	public static void Initialize(out string rejectedKey)
	{
		rejectedKey = "";

		Initialized = true;

		licenseCode = UserSettings.GetString(SettingKeys.LicenseCode(), "");
		licenseKey = UserSettings.GetString(SettingKeys.LicenseKey(), MissingKey);

		// A stored empty key is not the sentinel, so it reaches IsValidKey, is rejected for its
		// length and is reported as an empty rejectedKey.
		if (licenseKey == MissingKey) // if user skipped license info
			return;

		if (IsRevoked)
			return;

		if (IsValidKey(licenseKey, licenseCode))
		{
			int monthsValid;
			// Returning here keeps the free edition but leaves the stored key and code in place.
			if (! LicenseLogic.TryGetLicenseMonths(licenseCode, out monthsValid))
				return;

			activationTicks = UserSettings.GetLong(SettingKeys.ActivationTicks(), 0);

			if (IsExpired)
				return;

			AppEdition.IsFreeEdition = false;
		}
		else
		{
			rejectedKey = licenseKey;
			ClearLicense();
		}
	}

	[DebuggerHidden]
	public static void Activate(string key, string code)
	{
		licenseKey = key;
		licenseCode = code;
		activationTicks = DateTime.Now.Ticks;

		UserSettings.SetString(SettingKeys.LicenseKey(), licenseKey);
		UserSettings.SetString(SettingKeys.LicenseCode(), licenseCode);
		UserSettings.SetLong(SettingKeys.ActivationTicks(), activationTicks);
	}

	[DebuggerHidden]
	private static bool IsCodeInRange(string key, string code)
	{
		int minimumCode, maximumCode;
		LicenseLogic.GetCodeRange(key, out minimumCode, out maximumCode);

		int codeValue;
		// Passes when either bound is not positive or the code is not an integer; otherwise the
		// code must lie in the inclusive range. With 100..200, "150" and "abc" pass and "250"
		// fails.
		return minimumCode <= 0 || maximumCode <= 0 || !int.TryParse(code, out codeValue) || codeValue >= minimumCode && !(codeValue > maximumCode);
	}

	[DebuggerHidden]
	private static bool IsValidKey(string key, string code)
	{
		if (key.Length == 0) // user may have skipped the form
			return false;

		// A key saved by Revoke or by the branch below stays rejected even if LicenseLogic stops
		// flagging it.
		if (UserSettings.GetString(SettingKeys.RevokedLicenseKey(), "") == key)
			return false;

		if (LicenseLogic.IsRevokedKey(key, code))
		{
			UserSettings.SetString(SettingKeys.RevokedLicenseKey(), key);
			return false;
		}

		return CommonLogic.IsValidLicenseKeyFormat(key);
	}

	[DebuggerHidden]
	public static DateTime ExpirationDate
	{
		get
		{
			if (HasLicenseKey)
			{
				bool keyNeverExpires, keyExpired, expiresFromActivation;
				long keyExpiration = LicenseLogic.GetKeyExpirationTicks(licenseKey, out keyNeverExpires, out keyExpired, out expiresFromActivation);

				if (keyExpiration > 0)
				{
					// One particular code and key pair gets a fixed date, matching the same case
					// in IsExpired.
					if (licenseCode == "13720" && StringFunctions.Contains(licenseKey, "83113HQ"))
						return new DateTime(2026, 11, 4);

					// Measured from now, so the month length changes with the current date.
					long oneMonth = DateTime.Now.AddMonths(1).Ticks - DateTime.Now.Ticks;

					// Activated before the key's expiry plus one month, the duration counts from
					// activation; later activations count from that grace point instead.
					if (activationTicks < keyExpiration + oneMonth)
					{
						long diffExpiration = activationTicks + LicenseDurationTicks;
						return new DateTime(diffExpiration);
					}

					long ret = keyExpiration + oneMonth + LicenseDurationTicks;
					return new DateTime(ret);
				}
				else if (expiresFromActivation)
				{
					long ret = activationTicks + LicenseDurationTicks;
					return new DateTime(ret);
				}
			}

			return DateTime.MinValue;
		}
	}

	[DebuggerHidden]
	public static string ExpirationMessage
	{
		get 
		{
			DateTime expiration = ExpirationDate;

			if (expiration == DateTime.MinValue)
				return "";

			if (IsExpired)
				return "Your Premium Edition license expired on " + expiration.ToLongDateString() + ".";

			return "Your Premium Edition license expires on " + expiration.ToLongDateString() + ".";
		}
	}

	private static long LicenseDurationTicks
	{
		get
		{
			int monthsValid;
			if (LicenseLogic.TryGetLicenseMonths(licenseCode, out monthsValid))
				return DateTime.Now.AddMonths(monthsValid).Ticks - DateTime.Now.Ticks;

			return 0;
		}
	}

	[DebuggerHidden]
	public static bool IsExpired
	{
		get
		{
			if (HasLicenseKey)
			{
				// Adds one day of grace to the activation-based end that ExpirationDate reports.
				long oneDay = DateTime.Now.AddDays(1).Ticks - DateTime.Now.Ticks, userExpiration = activationTicks + LicenseDurationTicks + oneDay;
				bool keyNeverExpires, keyExpired, expiresFromActivation;
				long keyExpiration = LicenseLogic.GetKeyExpirationTicks(licenseKey, out keyNeverExpires, out keyExpired, out expiresFromActivation);
				if (keyExpiration > 0) // if an expiration date was returned
				{
					if (licenseCode == "13720" && StringFunctions.Contains(licenseKey, "83113HQ"))
					{
						return DateTime.Now.Ticks > new DateTime(2026, 11, 4).Ticks;
					}

					long oneMonth = DateTime.Now.AddMonths(1).Ticks - DateTime.Now.Ticks;

					if (activationTicks < keyExpiration + oneMonth)
					{
						return DateTime.Now.Ticks > userExpiration;
					}
					else
					{
						return DateTime.Now.Ticks > keyExpiration + oneMonth + LicenseDurationTicks;
					}
				}
				else
				{
					// With no key expiration, a build newer than the user's end marks the license
					// expired even for a never-expiring key.
					if (AppCore.BuildDateTicks > userExpiration)
						return true;

					if (keyNeverExpires)
						return false;

					if (keyExpired)
						return true;

					return DateTime.Now.Ticks > userExpiration;
				}
			}

			return false;
		}
	}

	[DebuggerHidden]
	public static bool CanActivate(string key, string code)
	{
		if (IsRevoked)
			return false;

		int monthsValid;
		// IsValidKey below may record the key as revoked, a lasting side effect of this check.
		if (! LicenseLogic.TryGetLicenseMonths(code, out monthsValid))
			return false;

		return IsValidKey(key, code) && IsCodeInRange(key, code);
	}
}
