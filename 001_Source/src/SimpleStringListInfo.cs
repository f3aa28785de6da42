using System.Collections.Generic;

// What winSimpleStringList shows and which option list it saves to.
internal enum StringListType
{
	BypassTypes,
	CPlusToCSharpStructTargets,
	DotNetSourceAssumedNamespaces,
	DotNetSourceIgnoredAssemblies
}

/// <summary>
/// Items is the list the caller passed in, so edits to it are seen by that caller.
/// </summary>
internal sealed class SimpleStringListInfo
{
	public StringListType ListType { get; }
	public string DialogTitle { get; }
	public string BoxLabel { get; }
	public List<string> Items { get; }
	public string HelpText { get; }
	public string ItemNameTitle { get; }
	public string ItemNameLabel { get; }

	/// <summary>
	/// Five of these are strings, so mixing up their order still compiles.
	/// </summary>
	public SimpleStringListInfo(StringListType listType, string dialogTitle, string boxLabel, List<string> items, string helpText, string itemNameTitle, string itemNameLabel)
	{
		ListType = listType;
		DialogTitle = dialogTitle;
		BoxLabel = boxLabel;
		Items = items;
		HelpText = helpText;
		ItemNameTitle = itemNameTitle;
		ItemNameLabel = itemNameLabel;
	}
}
