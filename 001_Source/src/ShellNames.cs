using System;
using System.Threading.Tasks;
using DaldeLio;

namespace Dorbevo
{
internal static class Paths
{
	// The running program's executable.
	public static string ExeFileSpec => Environment.ProcessPath;
}

internal static class Diagnostics
{
	// A step of the program's run, to the trace listeners (as the library's Logger).
	public static void Trace(string message) => System.Diagnostics.Trace.WriteLine(message);
}

// The wait window's view model: Cancel stops the running conversion.
internal sealed class VM
{
	/// <summary>
	/// One shared instance. Instance returns the object itself for binding.
	/// </summary>
	public static VM ViewModel { get; } = new();
	public VM Instance => this;

	/// <summary>
	/// This only sets the flag. The conversion stops when it next checks CancelRequested, so the
	/// returned task is already complete.
	/// </summary>
	public Task CancelConversion()
	{
		AppCore.CancelRequested = true;
		return Task.CompletedTask;
	}
}

// The help texts of the option dialogs (the library's descriptions of the options).
internal static class HelpTopics
{
	/// <summary>
	/// Both topics show the same text.
	/// </summary>
	public static string CustomStringReplacements => CustomReplacements.HelpText;
	public static string CustomStringReplacementItem => CustomReplacements.HelpText;
}

internal static class C2CSConstants
{
	public static string HELP_WIN_TYPE_AND_MEMBER_REPLACEMENTS => CustomExternalTypeReplacer.OptionDescription;
}

} // End of namespace
