// The desktop's edition state, under every name its files read it by. The one truth is the library's AppCore:
// the Free Edition unless a registration that validated (License.Initialize, winRegDetails) sets the Premium Edition.
internal static class EditionInfo
{
	public static bool IsFreeEdition
	{
		get => AppCore.IsFreeEdition;
		set
		{
			if (value)
				AppCore.SetEdition(LicenseEdition.Trial);
			else
			{
				AppCore.SetEdition(LicenseEdition.Premium);
				AppCore.SetPremiumEdition();
			}
		}
	}

	public static bool IsFree => IsFreeEdition;
	public static bool IsTrialVersion => IsFreeEdition;
	public static bool IsLimitedVersion => IsFreeEdition;
}

// The snippet conversion's state: busy while a conversion runs ("not free" for another), and the Free Edition nag once a session.
internal static class Editions
{
	public static bool appIsBusy;
	public static bool running => appIsBusy;
	public static bool informRunningFree => EditionInfo.IsFreeEdition;
	public static bool highlightFreeEditionLimitations = true;
}

// The folder conversion's state.
internal static class ConversionStatus
{
	public static bool PerformingConversion;
	public static string CurrentlyConvertingFile;
	public static bool IsFreeEdition => EditionInfo.IsFreeEdition;
	public static bool ShowFreeEditionNag = true;
}
