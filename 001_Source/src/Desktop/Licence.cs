using System;

// The desktop's licence reading (License.cs) goes through the console's licence logic and store:
// the licence server's data (ServerData), the key format (ConverterInfo) and the registration's keys (ProductStrings).
internal static class LicenseLogic
{
	public static bool TryGetLicenseMonths(string code, out int monthsValid) => ServerData.TryGetLicenseMonths(code, out monthsValid);
	public static void GetCodeRange(string key, out int minimumCode, out int maximumCode) => ServerData.GetCodeRange(key, out minimumCode, out maximumCode);
	public static bool IsRevokedKey(string key, string code) => ServerData.IsBlocked(key, code);
	/// <summary>
	/// The three flags are set together with the returned ticks, so a caller reads them from the
	/// same call.
	/// </summary>
	public static long GetKeyExpirationTicks(string key, out bool keyNeverExpires, out bool keyExpired, out bool expiresFromActivation) => ServerData.GetRenewalTicks(key, out keyNeverExpires, out keyExpired, out expiresFromActivation);
}

internal static class CommonLogic
{
	public static bool IsValidLicenseKeyFormat(string key) => ConverterInfo.IsValidKeyFormat(key);
}

internal static class SettingKeys
{
	public static string LicenseKey() => ProductStrings.UserNameKey();
	public static string LicenseCode() => ProductStrings.LicenseCodeKey();
	public static string ActivationTicks() => ProductStrings.RegistrationDateKey();
	public static string LicenseRevoked() => ProductStrings.UnregisteredKey();
	public static string RevokedLicenseKey() => ProductStrings.BlockedUserNameKey();
}

// winRegDetails' registration: the order number is the licence code, the key comes from the registration code.
internal static class __Utility
{
	// The key is generated from the registration code by the maker's key algorithm, which this code does not hold:
	// no key is generated, so License.CanActivate refuses every registration code.
	private const string GeneratedKey = "";

	// a stored registration is being replaced (renewed)
	public static bool __isStudentReg => License.HasLicenseKey;

	// the registration code of the stored (expired) registration: a renewal needs the new one
	public static string invalidRegistrationCode => Registration.RegistrationCode;

	public static bool GetNewClient(string regCode, string orderNumber) => License.CanActivate(GeneratedKey, orderNumber);

	public static void SaveOrderAndRegInfo(string regCode, string orderNumber) => License.Activate(GeneratedKey, orderNumber);
}

internal static class RegMessages
{
	public static string getInvalidRegistrationCodeFormatMessage() => ProductStrings.InvalidUserNameMessage();
	public static string getToCheckCodeMessage() => ProductStrings.ContactSupportMessage();
}

internal static class TextUtil
{
	// the registration code as pasted, without spaces and line breaks
	public static string RemoveStuff(string text) => StringFunctions.RemoveWhitespace(text ?? "");
}

internal static class ProductUrls
{
	/// <summary>
	/// Buying and renewing go to the same order page for the product.
	/// </summary>
	public static string GetPurchaseUrl(ConverterProduct product) => ProductDetails.GetOrderPage(product);
}

internal static class RenewalLinks
{
	public static string GetRenewalPage(ConverterProduct product) => ProductDetails.GetOrderPage(product);
}

internal static class LatestVersion
{
	public static string BuildDate => UpdateLogic.LatestBuildDate;
}

// The stored registration as winAbout shows it.
internal static class Registration
{
	public static string OrderNumber => License.LicenseCode;
	/// <summary>
	/// This is empty whenever no key is stored, whatever LicenseKey holds then.
	/// </summary>
	public static string RegistrationCode => License.HasLicenseKey ? License.LicenseKey : "";
	public static string ExpiryDescription => License.ExpirationMessage;
}

internal static class LicenseTerms
{
	public static bool NeverExpires
	{
		get
		{
			// Only the never-expires flag is used; the expired flag and the from-activation flag
			// are dropped.
			LicenseLogic.GetKeyExpirationTicks(License.LicenseKey, out bool keyNeverExpires, out _, out _);
			return keyNeverExpires;
		}
	}

	// the stored order has no expiration date
	public static bool OrderNeverExpires(string orderNumber) => orderNumber == License.LicenseCode && License.ExpirationDate == DateTime.MinValue;
}

internal static class FlavorConfig
{
	public static bool IsMicrosoftStore => ConverterInfo.IsStoreApp;
}

// The Help menu's command line text: a store install runs the console by its alias, with no exe path.
internal static class ConsoleConverterInfo
{
	/// <summary>
	/// This is the same store check as FlavorConfig.IsMicrosoftStore.
	/// </summary>
	public static bool IsExePathNotRequired => ConverterInfo.IsStoreApp;
	public static string CommandLineExamples => ConverterInfo.CommandLineExamples;
}

internal static class ConversionDirection
{
	public static bool JavaToPython => ProductInfo.IsJavaToPython;
	public static bool JavaToCSharp => ProductInfo.IsJavaToCSharp;
	public static bool JavaToCPlus => ProductInfo.IsJavaToCPlus;
	public static bool CPlusToCSharp => ProductInfo.IsCPlusToCSharp;
	public static bool CPlusToJava => ProductInfo.IsCPlusToJava;
	public static bool CPlusToPython => ProductInfo.IsCPlusToPython;
	/// <summary>
	/// These two map to product flags, not to a source/target pair as in ConverterKind.
	/// </summary>
	public static bool CSharpToVB => ProductInfo.IsInstantVB;
	public static bool VBToCSharp => ProductInfo.IsInstantCSharp;
	public static bool CSharpToJava => ProductInfo.IsCSharpToJava;
	public static bool CSharpToCPlus => ProductInfo.IsCSharpToCPlus;
	public static bool CSharpToPython => ProductInfo.IsCSharpToPython;
}

// winDiagnostics' boxes: what the conversions record, kept in the settings store.
internal static class Program_Settings
{
	/// <summary>
	/// Static field initializers run once, when the class is first used. Later writes to
	/// UserSettings do not change these fields.
	/// </summary>
	public static bool recordConversionProcess = UserSettings.RecordConversionProcess;
	public static bool recordLastFewLinesParsed = UserSettings.RecordLastLinesParsed;
}

internal static class winSettings
{
	/// <summary>
	/// Both switches are stored and logging is restarted with them before the settings are saved.
	/// </summary>
	public static void UpdateHistoryFile_Diagnostics(bool recordConversionProcess, bool recordLastFewLinesParsed)
	{
		UserSettings.RecordConversionProcess = recordConversionProcess;
		UserSettings.RecordLastLinesParsed = recordLastFewLinesParsed;
		CSTranslatorLog.InitializeLogging(recordConversionProcess, recordLastFewLinesParsed);
		UserSettings.Save();
	}
}
