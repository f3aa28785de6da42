using Avalonia.Controls.CalnoTia.CodeConverter;
using System.Collections.Generic;
using System.Linq;

// The type and member replacements of the options, as copies the type and member replacement dialogs edit and save back.
internal static class ReplacementSettings
{
	/// <summary>
	/// Read this once per dialog. The dialog edits what it gets and hands it back through
	/// SaveTypeReplacements.
	/// </summary>
	public static Dictionary<string, string> TypeReplacements => DorbevoOptions.CopyTypeReplacements2;

	/// <summary>
	/// Builds a new dictionary of new MemberReplacement objects on every read, so edits reach the
	/// options only through SaveMemberReplacements. The arguments are positional: this mapping and
	/// the one in SaveMemberReplacements must match the two constructors argument for argument.
	/// </summary>
	public static Dictionary<string, List<MemberReplacement>> MemberReplacements => DorbevoOptions.TypeReplacements.ToDictionary(type => type.Key, type => type.Value.Select(m => new MemberReplacement(m.OriginalName, m.OriginalInstance, m.OriginalMethod, m.OriginalConstructor, m.OriginalArgumentCount,
		m.ReplacementName, m.ReplacementInstance, m.ReplacementMethod, m.ReplacementConstructor, m.ReplacementClass, m.ArgumentBecomingInstanceMethod, m.IncludeCommentedOriginalStatement, m.ReplacementArgumentList)).ToList());

	public static void SaveTypeReplacements(Dictionary<string, string> typeReplacements) => DorbevoOptions.SetTypeReplacements2(typeReplacements);

	/// <summary>
	/// Converts each MemberReplacement back to TypeReplacement.Member, in the mirror order of the
	/// mapping in MemberReplacements.
	/// </summary>
	public static void SaveMemberReplacements(Dictionary<string, List<MemberReplacement>> memberReplacements) => DorbevoOptions.SetTypeReplacements(memberReplacements.ToDictionary(type => type.Key, type => type.Value.Select(m => new TypeReplacement.Member(m.Name, m.IsInstance, m.IsMethod, m.IsConstructor, m.ParameterCount,
		m.ReplacementName, m.ReplacementIsInstance, m.HasReplacementArguments, m.ReplacementIsConstructor, m.ReplacementClass, m.InstanceArgumentIndex, m.RequiresHelper, m.ReplacementArguments)).ToList()));
}

// the options file the console reads too
internal static class SettingsFile
{
	/// <summary>
	/// Writes the options file through ExportOptionsFile. It is called after the Save* methods
	/// above so the file holds their values.
	/// </summary>
	public static void Save() => OptionsFileManager.ExportOptionsFile();
}
