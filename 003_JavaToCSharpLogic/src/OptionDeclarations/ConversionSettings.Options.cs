// The options object as the application's start, reset and conversion steps reach it.
internal sealed partial class ConversionSettings
{
	/// <summary>
	/// This returns the one shared object, so a setting changed through it is seen by every other
	/// caller.
	/// </summary>
	public static OptionDeclarations.OptionValues Options => global::Options.Current;
}

namespace OptionDeclarations
{
	public sealed partial class OptionValues
	{
		// every option at its default
		public void Initialize() => OptionsSerializer.InitializeOptionsList();

		public void ResetOptions() => OptionsSerializer.SetDefaults();

		// forget the decisions remembered from the last conversion
		public void ClearCaches() => DorbevoOptions.ClearLastRequiredDecisions();

		/// <summary>
		/// This makes the same call as ClearCaches, so each conversion starts without the decisions
		/// remembered from the previous one.
		/// </summary>
		public void PrepareConversion() => DorbevoOptions.ClearLastRequiredDecisions();
	}
}
