// The options file (.opt): the programs read and write the file, this gives its text and takes it back.
public static class OptionsSerializer
{
	// every option at its default, no custom string/type replacements
	public static void SetDefaults() => DorbevoOptions.ClearAllOptions();

	public static string OptionsText => DorbevoOptions.XmlString;

	// false, and the options left as they were, when the text is not an options file
	public static bool Parse(string text, ref bool optionsChanged)
	{
		optionsChanged = DorbevoOptions.ImportFromXml(text, out _);
		return optionsChanged;
	}

	// the names 001's OptionsFileManager calls (OptionsList)
	public static void InitializeOptionsList() => SetDefaults();
	public static string OptionsFileContents => OptionsText;
	public static bool ParseExportedOptionsFile(string text, ref bool optionsChanged) => Parse(text, ref optionsChanged);
}
