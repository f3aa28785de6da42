using System;

// A folder conversion of the recent list kept in the user settings (_g55.cs).
internal sealed class RecentFolder
{
	public string Source { get; }
	public string Target { get; }
	public DateTime ConversionDate { get; }

	/// <summary>
	/// All three values are set only here. The properties have no setters.
	/// </summary>
	public RecentFolder(string source, string target, DateTime conversionDate)
	{
		Source = source;
		Target = target;
		ConversionDate = conversionDate;
	}
}
