/*
 * Holds the converter's settings in static state and moves them to and from a single XML text. The
 * state has five parts: a key/value map of simple options, a list of bypass conversion types, an
 * ordered list of string replacements, a map from original type to member replacement rules, and a
 * map from original type to replacement type. ImportFromXml checks for an <options> tag and then
 * passes the same string to four section readers, which find tags with IndexOf instead of an XML
 * parser. XmlString rebuilds the text from the stores in the same section order. Typed getters and
 * setters work on the simple options, and Set methods let callers swap in whole collections.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

public static class DorbevoOptions
{
	public const string SdkDefault = "Microsoft.NET.Sdk";
	public const string SdkWindowsForms = "Microsoft.NET.Sdk - WindowsForms";
	public const string SdkWpf = "Microsoft.NET.Sdk - WPF";
	public const string SdkWeb = "Microsoft.NET.Sdk.Web";
	public const string FrameworkNetCore = "Microsoft.NETCore.App";
	public const string FrameworkWindowsDesktop = "Microsoft.WindowsDesktop.App";
	public const string FrameworkAspNetCore = "Microsoft.AspNetCore.App";

	/// <summary>
	/// Readable everywhere but assigned only by SetPaths; starts as an empty string.
	/// </summary>
	public static string EditorDirectory { get; private set; } = "";

	private static string RemovableAnnotations = "";
	private static string RemovableProgrammingNotes = "";
	private static string FolderToScan = "";

	public static void SetPaths(string editorDirectory, string removableAnnotations, string removableProgrammingNotes, string folderToScan)
	{
		EditorDirectory = editorDirectory;
		RemovableAnnotations = removableAnnotations;
		RemovableProgrammingNotes = removableProgrammingNotes;
		FolderToScan = folderToScan;
	}

	public static void ClearLastRequiredDecisions()
	{
	}

	/// <summary>
	/// Returns true only when all four section readers finish. badFormat is set only by the
	/// missing-&lt;options&gt; check. An exception, for example from a null xml, is logged and
	/// yields false with badFormat still false, and any sections read before the failure keep their
	/// new contents.
	/// </summary>
	public static bool ImportFromXml(string xml, out bool badFormat)
	{
		badFormat = false;
		Logger.Log("+ DorbevoOptions.ImportFromXml");
		try
		{
			if (xml.IndexOf("<options>") == -1)
			{
				badFormat = true;
				Logger.Log("- DorbevoOptions.ImportFromXml - bad format");
				return false;
			}
			// Order matters for state. The simple-options reader always resets mOptions, even when
			// there is no <simple_options> section. The other three readers leave their store
			// untouched when their section or its closing tag is missing.
			ImportFromXmlSimpleOptions(xml);
			ImportFromXmlBypassConversionTypes(xml);
			ImportFromXmlStringReplacements(xml);
			ImportFromXmlTypeReplacements(xml);
			Logger.Log("- DorbevoOptions.ImportFromXml");
			return true;
		}
		catch (System.Exception ex)
		{
			Logger.Log("- DorbevoOptions.ImportFromXml - exception: " + ex.Message);
		}
		return false;
	}

	/// <summary>
	/// Sections are written in the same order ImportFromXml reads them, each on its own lines
	/// inside one &lt;options&gt; element.
	/// </summary>
	public static string XmlString =>
		$"<options>{XmlStringSimpleOptions}\r\n{XmlStringBypassConversionTypes}\r\n{XmlStringStringReplacements}\r\n{XmlStringTypeReplacements}\r\n</options>";

	/// <summary>
	/// mOptions gets a fresh dictionary, but the other stores are cleared in place. Because the Set
	/// methods keep the caller's collection by reference, a collection passed to them is emptied as
	/// well.
	/// </summary>
	public static void ClearAllOptions()
	{
		mOptions = new Dictionary<string, string>();
		mBypassConversionTypes.Clear();
		mReplacements.Clear();
		mTypeReplacements2.Clear();
		mTypeReplacements.Clear();
		ClearLastRequiredDecisions();
	}

	#region simple_options

	/// <summary>
	/// Walks every tag between &lt;simple_options&gt; and its closing tag. The text between '&lt;'
	/// and '&gt;' becomes the key, and the text up to the matching close tag becomes the value. The
	/// first pass lands on &lt;simple_options&gt; itself; its close tag sits at optEnd, which fails
	/// the stop &lt; optEnd test, so it is never stored. For
	/// "&lt;a&gt;x&lt;/a&gt;&lt;b&gt;&lt;/b&gt;" the result is a = "x" and b = "".
	/// </summary>
	private static void ImportFromXmlSimpleOptions(string xml)
	{
		mOptions = new Dictionary<string, string>();

		int opt = xml.IndexOf("<simple_options>");
		if (opt > -1)
		{
			int optEnd = xml.IndexOf("</simple_options", opt);
			if (optEnd > -1)
			{
				int start = opt;
				while (start > -1 && start < optEnd)
				{
					int end = xml.IndexOf('>', start);
					string tag = xml.Substring(start + 1, end - start - 1).Trim();
					int stop = xml.IndexOf("</" + tag + ">", end);
					if (stop > -1 && stop < optEnd)
					{
						string value;
						// An empty element such as <a></a> has its close tag right after '>', so
						// stop == end + 1 and the value is the empty string.
						if (stop == end + 1)
							value = "";
						else
							value = xml.Substring(end + 1, stop - end - 1);
						// When a key repeats, the first value read is kept and later ones are
						// dropped.
						if (!mOptions.ContainsKey(tag))
							mOptions.Add(tag, value);
						// Moves start into the close tag so the next search for '<' begins past
						// it. For </a> at stop, start becomes stop + 1 and the search starts at
						// stop + 2, beyond that tag's own '<'.
						start = stop + tag.Length;
					}
					// When the tag has no close inside the section, start was not moved, and the
					// scan resumes at the next '<'.
					start = xml.IndexOf('<', start + 1);
				}
			}
		}
	}

	/// <summary>
	/// Keys are sorted with the default string comparer, so the output order does not depend on
	/// insertion order; values are written exactly as stored.
	/// </summary>
	private static string XmlStringSimpleOptions
	{
		get
		{
			System.Text.StringBuilder b = new System.Text.StringBuilder();
			b.Append("\r\n  <simple_options>");
			List<string> keys = mOptions.Keys.ToList();
			keys.Sort();
			foreach (string key in keys)
			{
				string tag = key;
				b.Append("\r\n    <" + tag + ">" + mOptions[key] + "</" + tag + ">");
			}
			b.Append("\r\n  </simple_options>");
			return b.ToString();
		}
	}

	/// <summary>
	/// Key/value store for simple options, written by SetSimpleOption and replaced wholesale on
	/// each import.
	/// </summary>
	private static Dictionary<string, string> mOptions = new Dictionary<string, string>();

	[DebuggerHidden]
	public static string GetSimpleOption(string key, string defaultValue)
	{
		if (mOptions.TryGetValue(key, out string str))
			return str;
		return defaultValue;
	}

	[DebuggerHidden]
	public static bool GetSimpleOptionAsBool(string key, bool defaultValue = false)
	{
		// The default is turned into "true" or "false", so a missing key parses back to it. A
		// stored value that Convert.ToBoolean cannot read, such as "yes", throws FormatException.
		return Convert.ToBoolean(GetSimpleOption(key, defaultValue ? "true" : "false"));
	}

	[DebuggerHidden]
	public static int GetSimpleOptionAsInt(string key, int defaultValue = 0)
	{
		// A missing key yields the default's text, so 0 becomes "0". A stored value that is not an
		// integer makes int.Parse throw.
		return int.Parse(GetSimpleOption(key, defaultValue.ToString()));
	}

	[DebuggerHidden]
	public static T GetSimpleOptionAsEnum<T>(string key, string defaultOption, IReadOnlyDictionary<string, T> dict)
		where T : struct
	{
		try
		{
			string option = GetSimpleOption(key, defaultOption);
			if (dict.TryGetValue(option, out T value))
				return value;
			return dict[defaultOption];
		}
		catch
		{
			return dict[defaultOption];
		}
	}

	[DebuggerHidden]
	public static void SetSimpleOption(string key, string value)
	{
		// Later calls overwrite earlier values, unlike the XML reader, where the first occurrence
		// of a key wins.
		if (mOptions.ContainsKey(key))
			mOptions[key] = value;
		else
			mOptions.Add(key, value);
	}

	[DebuggerHidden]
	public static void SetSimpleOptionAsBool(string key, bool value)
	{
		SetSimpleOption(key, value ? "true" : "false");
	}

	[DebuggerHidden]
	public static void SetSimpleOptionInt(string key, int value)
	{
		SetSimpleOption(key, value.ToString());
	}

	[DebuggerHidden]
	public static void SetSimpleOptionAsEnum<T>(string key, T value)
	{
		// Only defined enum values are stored, under their ToString name. An undefined value, such
		// as an unnamed flag combination, is ignored. Enum.IsDefined throws ArgumentException when
		// T is not an enum type.
		if (Enum.IsDefined(typeof(T), value))
			SetSimpleOption(key, value.ToString());
	}

	[DebuggerHidden]
	public static void RemoveSimpleOption(string key)
	{
		if (mOptions.ContainsKey(key))
			mOptions.Remove(key);
	}

	[DebuggerHidden]
	internal static bool ContainsKey(string key)
	{
		return mOptions.ContainsKey(key);
	}

	#endregion

	#region string comparisons

	/// <summary>
	/// Exposes the live list behind a read-only interface, so its order is the one set by the last
	/// SetStringReplacements call or import.
	/// </summary>
	public static IReadOnlyList<StringReplacement> StringReplacements =>
			mReplacements;

	public static void SetStringReplacements(List<StringReplacement> fixedStringReplacements)
	{
		// Sort string replacements so that multiline finds get replaced first,
		// then single line string replacements.
		// Doing that avoids stupid things like replacing a pattern that's part of
		// a multiline string replacement, screwing up the string replacement pattern
		mReplacements.Clear();
		// Two passes over the input keep each group's relative order. For rules a, x and d, where
		// only x's find text holds a newline, the result is x, a, d. A find string counts as
		// multiline when it contains '\n'.
		foreach (string strReplacementType in new [] { "multiline", "singleline" })
		{
			foreach (StringReplacement rule in fixedStringReplacements)
			{
				var isMulitiple = rule._find.IndexOf('\n') > -1;
				if (isMulitiple && strReplacementType == "singleline")
					continue;
				if (!isMulitiple && strReplacementType == "multiline")
					continue;

				mReplacements.Add(rule);
			}
		}
	}

	/// <summary>
	/// Reads each &lt;replacement&gt; block inside the section. Every field is looked up with
	/// StringValue between that block's start and its closing tag, and a flag is true only when its
	/// text is exactly "true". Entries are added in file order, without the multiline-first sorting
	/// that SetStringReplacements applies.
	/// </summary>
	private static void ImportFromXmlStringReplacements(string xml)
	{
		int opt = xml.IndexOf("<string_replacements>");
		if (opt > -1)
		{
			int optEnd = xml.IndexOf("</string_replacements", opt);
			if (optEnd > -1)
			{
				// The previous list is cleared only once both the opening and the closing section
				// tags are found.
				mReplacements.Clear();
				int start = xml.IndexOf("<replacement>", opt + 1);
				while (start > -1 && start < optEnd)
				{
					int stop = xml.IndexOf("</replacement>", start);
					if (stop == -1)
						break;
					string find = xml.StringValue("find", start, stop);
					string replace = xml.StringValue("replace", start, stop);
					bool active = xml.StringValue("active", start, stop) == "true";
					bool regex = xml.StringValue("regex", start, stop) == "true";
					bool match_case = xml.StringValue("match_case", start, stop) == "true";
					bool match_in_string_literals = xml.StringValue("match_in_string_literals", start, stop) == "true";
					bool match_in_comments = xml.StringValue("match_in_comments", start, stop) == "true";
					bool match_whole_word = xml.StringValue("match_whole_word", start, stop) == "true";
					bool post_conversion = xml.StringValue("post_conversion", start, stop) == "true";

					// Arguments follow the constructor's parameter order, which differs from the
					// tag order in the XML.
					mReplacements.Add(new StringReplacement(find, replace, active, post_conversion, match_case,
							match_whole_word, match_in_comments, match_in_string_literals, regex));

					start = stop;
					// Searching on from the closing tag keeps the next match from landing inside
					// the block just read.
					start = xml.IndexOf("<replacement>", start + 1);
				}
			}
		}
	}

	/// <summary>
	/// Emits one &lt;replacement&gt; block per rule in list order, with a blank line between
	/// blocks, using the tag names the reader looks up.
	/// </summary>
	private static string XmlStringStringReplacements
	{
		get
		{
			System.Text.StringBuilder b = new System.Text.StringBuilder();
			b.Append("\r\n  <string_replacements>");
			bool first = true;
			foreach (StringReplacement replacement in mReplacements)
			{
				if (first)
					first = false;
				else
					b.Append("\r\n");
				b.Append("\r\n    <replacement>");
				b.Append("\r\n      <find>" + replacement._find + "</find>");
				b.Append("\r\n      <replace>" + replacement._replace + "</replace>");
				b.Append("\r\n      <active>" + (replacement._active ? "true" : "false") + "</active>");
				b.Append("\r\n      <regex>" + (replacement._regex ? "true" : "false") + "</regex>");
				b.Append("\r\n      <match_case>" + (replacement._matchCase ? "true" : "false") + "</match_case>");
				b.Append("\r\n      <match_in_string_literals>" + (replacement._matchInStringLiterals ? "true" : "false") + "</match_in_string_literals>");
				b.Append("\r\n      <match_in_comments>" + (replacement._matchInComments ? "true" : "false") + "</match_in_comments>");
				b.Append("\r\n      <match_whole_word>" + (replacement._matchWholeWord ? "true" : "false") + "</match_whole_word>");
				b.Append("\r\n      <post_conversion>" + (replacement._postConversion ? "true" : "false") + "</post_conversion>");
				b.Append("\r\n    </replacement>");
			}
			b.Append("\r\n  </string_replacements>");
			return b.ToString();
		}
	}

	/// <summary>
	/// SetStringReplacements clears and refills this list instead of keeping the caller's list,
	/// unlike the other Set methods.
	/// </summary>
	private static System.Collections.Generic.List<StringReplacement> mReplacements = new System.Collections.Generic.List<StringReplacement>();

	#endregion

	#region type replacements

	/// <summary>
	/// Live view of the member replacement rules, keyed by original type name.
	/// </summary>
	public static IReadOnlyDictionary<string, System.Collections.Generic.List<TypeReplacement.Member>> TypeReplacements => mTypeReplacements;

	/// <summary>
	/// Builds a new dictionary and new lists and passes each member through CopyMemberLink. Adding
	/// or removing entries in the result therefore leaves mTypeReplacements unchanged.
	/// </summary>
	public static Dictionary<string, System.Collections.Generic.List<TypeReplacement.Member>> CopyTypeReplacements
	{
		get
		{
			var result = new Dictionary<string, System.Collections.Generic.List<TypeReplacement.Member>>();
			foreach (string key in mTypeReplacements.Keys)
			{
				var members = new System.Collections.Generic.List<TypeReplacement.Member>();
				result.Add(key, members);
				foreach (var member in mTypeReplacements[key])
					members.Add(member.CopyMemberLink);
			}
			return result;
		}
	}

	/// <summary>
	/// Keeps the caller's dictionary itself, so later changes the caller makes to it are seen here.
	/// </summary>
	public static void SetTypeReplacements(Dictionary<string, System.Collections.Generic.List<TypeReplacement.Member>> replacements)
	{
		mTypeReplacements = replacements;
	}

	/// <summary>
	/// Clears both type maps, then reads each &lt;type&gt; block. The original and replacement type
	/// names go through TypeReplacement.CleanupType, and the pair is added to mTypeReplacements2.
	/// Each &lt;member&gt; block inside the type becomes a TypeReplacement.Member stored under the
	/// original type. No &lt;members&gt; wrapper is looked for; member blocks are found directly
	/// between &lt;type&gt; and &lt;/type&gt;.
	/// </summary>
	private static void ImportFromXmlTypeReplacements(string xml)
	{
		int opt = xml.IndexOf("<type_replacements>");
		if (opt > -1)
		{
			int optEnd = xml.IndexOf("</type_replacements", opt);
			if (optEnd > -1)
			{
				mTypeReplacements2.Clear();
				mTypeReplacements.Clear();
				int start = xml.IndexOf("<type>", opt + 1);
				while (start > -1 && start < optEnd)
				{
					int end = xml.IndexOf("</type>", start);
					if (end == -1)
						break;
					string originalType = xml.StringValue("original_type", start, end);
					string replacementType = xml.StringValue("replacement_type", start, end);
					TypeReplacement.CleanupType(ref originalType, ref replacementType);

					if (mTypeReplacements2.ContainsKey(originalType))
						return;
					mTypeReplacements2.Add(originalType, replacementType);

					// Starting at start + 1 and stopping at end limits member blocks to the
					// current type.
					int start2 = xml.IndexOf("<member>", start + 1);
					while (start2 > -1 && start2 < end)
					{
						int end2 = xml.IndexOf("</member>", start2);
						if (end2 == -1)
							break;
						string originalName = xml.StringValue("original_name", start2, end2);
						bool originalInstance = xml.StringValue("original_instance", start2, end2) == "true";
						bool originalMethod = xml.StringValue("original_method", start2, end2) == "true";
						bool originalConstructor = xml.StringValue("original_constructor", start2, end2) == "true";
						int originalArgumentCount = xml.StringValue("original_argument_count", start2, end2).ToInt();
						bool includeCommentedOriginalStatement = xml.StringValue("include_commented_original_statement", start2, end2) == "true";
						int argumentBecomingInstance = xml.StringValue("argument_becoming_instance", start2, end2).ToInt();
						string replacementName = xml.StringValue("replacement_name", start2, end2);
						bool replacementInstance = xml.StringValue("replacement_instance", start2, end2) == "true";
						bool replacementMethod = xml.StringValue("replacement_method", start2, end2) == "true";
						bool replacementConstructor = xml.StringValue("replacement_constructor", start2, end2) == "true";
						string replacementClass = xml.StringValue("replacement_class", start2, end2);
						string replacementArgumentList = xml.StringValue("replacement_argument_list", start2, end2);
						// The member list is created on the first member. A type with no <member>
						// blocks therefore appears in mTypeReplacements2 but gets no key in
						// mTypeReplacements.
						mTypeReplacements.TryAdd(originalType, new System.Collections.Generic.List<TypeReplacement.Member>());
						mTypeReplacements[originalType].Add(new TypeReplacement.Member
						(originalName, originalInstance, originalMethod, originalConstructor, originalArgumentCount,
								replacementName, replacementInstance, replacementMethod, replacementConstructor,
								replacementClass, argumentBecomingInstance, includeCommentedOriginalStatement, replacementArgumentList));

						start2 = end2;
						start2 = xml.IndexOf("<member>", start2 + 1);
					}

					start = end;
					start = xml.IndexOf("<type>", start + 1);
				}
			}
		}
	}

	/// <summary>
	/// Writes one &lt;type&gt; block per name from TypeReplacement.CleanTypes, taking the
	/// replacement type from TypeReplacement.CleanType. Members come from TypeReplacements when the
	/// type has an entry; otherwise &lt;members&gt; is written empty. The reader ignores the
	/// &lt;members&gt; wrapper and reads the &lt;member&gt; blocks inside it.
	/// </summary>
	private static string XmlStringTypeReplacements
	{
		get
		{
			System.Text.StringBuilder b = new System.Text.StringBuilder();
			b.Append("\r\n  <type_replacements>");
			bool firstType = true;
			foreach (string type in TypeReplacement.CleanTypes)
			{
				if (firstType)
					firstType = false;
				else
					b.Append("\r\n");
				b.Append("\r\n    <type>");
				b.Append("\r\n      <original_type>" + type + "</original_type>");
				b.Append("\r\n      <replacement_type>" + TypeReplacement.CleanType(type) + "</replacement_type>");
				b.Append("\r\n      <members>");
				var temp = TypeReplacements;
				if (temp.ContainsKey(type))
				{
					bool first = true;
					foreach (var member in temp[type])
					{
						if (first)
							first = false;
						else
							b.Append("\r\n");
						b.Append("\r\n        <member>");
						b.Append("\r\n          <original_name>" + member.OriginalName + "</original_name>");
						b.Append("\r\n          <original_instance>" + (member.OriginalInstance ? "true" : "false") + "</original_instance>");
						b.Append("\r\n          <original_method>" + (member.OriginalMethod ? "true" : "false") + "</original_method>");
						b.Append("\r\n          <original_constructor>" + (member.OriginalConstructor ? "true" : "false") + "</original_constructor>");
						b.Append("\r\n          <original_argument_count>" + member.OriginalArgumentCount.ToString() + "</original_argument_count>");
						b.Append("\r\n          <include_commented_original_statement>" + (member.IncludeCommentedOriginalStatement ? "true" : "false") + "</include_commented_original_statement>");
						// The reader parses this tag back with ToInt into
						// argumentBecomingInstance.
						b.Append("\r\n          <argument_becoming_instance>" + member.ArgumentBecomingInstanceMethod.ToString() + "</argument_becoming_instance>");
						b.Append("\r\n          <replacement_name>" + member.ReplacementName + "</replacement_name>");
						b.Append("\r\n          <replacement_instance>" + (member.ReplacementInstance ? "true" : "false") + "</replacement_instance>");
						b.Append("\r\n          <replacement_method>" + (member.ReplacementMethod ? "true" : "false") + "</replacement_method>");
						b.Append("\r\n          <replacement_constructor>" + (member.ReplacementConstructor ? "true" : "false") + "</replacement_constructor>");
						b.Append("\r\n          <replacement_class>" + member.ReplacementClass + "</replacement_class>");
						b.Append("\r\n          <replacement_argument_list>" + member.ReplacementArgumentList + "</replacement_argument_list>");
						b.Append("\r\n        </member>");
					}
				}
				b.Append("\r\n      </members>");
				b.Append("\r\n    </type>");
			}
			b.Append("\r\n  </type_replacements>");
			return b.ToString();
		}
	}

	/// <summary>
	/// Member replacement rules keyed by original type name.
	/// </summary>
	private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<TypeReplacement.Member>> mTypeReplacements = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<TypeReplacement.Member>>();

	#endregion

	#region type conversion bypass

	/// <summary>
	/// Maps original type to replacement type. It is filled by ImportFromXmlTypeReplacements, not
	/// by the bypass section.
	/// </summary>
	public static IReadOnlyDictionary<string, string> TypeReplacements2 => mTypeReplacements2;

	/// <summary>
	/// A shallow copy: a new dictionary holding the same key and value strings.
	/// </summary>
	public static Dictionary<string, string> CopyTypeReplacements2
	{
		get
		{
			var result = new Dictionary<string, string>();
			foreach (string key in mTypeReplacements2.Keys)
				result.Add(key, mTypeReplacements2[key]);
			return result;
		}
	}

	/// <summary>
	/// Stores the caller's dictionary by reference, like SetTypeReplacements.
	/// </summary>
	public static void SetTypeReplacements2(Dictionary<string, string> options)
	{
		mTypeReplacements2 = options;
	}

	private static Dictionary<string, string> mTypeReplacements2 = new Dictionary<string, string>();

	/// <summary>
	/// Adds one entry per &lt;type&gt; block between &lt;bypass_conversion_types&gt; and its
	/// closing tag, in file order, keeping duplicates. The list is cleared only when both section
	/// tags are present.
	/// </summary>
	private static void ImportFromXmlBypassConversionTypes(string xml)
	{
		int opt = xml.IndexOf("<bypass_conversion_types>");
		if (opt > -1)
		{
			int optEnd = xml.IndexOf("</bypass_conversion_types", opt);
			if (optEnd > -1)
			{
				mBypassConversionTypes.Clear();
				int start = xml.IndexOf("<type>", opt + 1);
				while (start > -1 && start < optEnd)
				{
					int end = xml.IndexOf("</type>", start);
					if (end == -1)
						break;
					string type = xml.StringValue("type", start, end);
					mBypassConversionTypes.Add(type);

					start = xml.IndexOf("<type>", start + 1);
				}
			}
		}
	}

	/// <summary>
	/// Writes each type on its own &lt;type&gt; line, in list order.
	/// </summary>
	private static string XmlStringBypassConversionTypes
	{
		get
		{
			System.Text.StringBuilder b = new System.Text.StringBuilder();
			b.Append("\r\n  <bypass_conversion_types>");
			foreach (var type in mBypassConversionTypes)
			{
				b.Append("\r\n    <type>" + type + "</type>");
			}
			b.Append("\r\n  </bypass_conversion_types>");
			return b.ToString();
		}
	}

	public static IReadOnlyList<string> BypassConversionTypes => mBypassConversionTypes;

	/// <summary>
	/// Keeps the caller's list by reference, so ClearAllOptions and a later import empty that list
	/// in place.
	/// </summary>
	public static void SetBypassConversionTypes(System.Collections.Generic.List<string> bypassTypes)
	{
		mBypassConversionTypes = bypassTypes;
	}

	private static System.Collections.Generic.List<string> mBypassConversionTypes = new System.Collections.Generic.List<string>();

	#endregion
}
