/*
 * Persists the last folders used by several file dialogs, plus the history sort column and
 * direction, through RegistryEditor. Each property reads or writes its stored value on every
 * access with no caching, so the stored value is the only state. Before anything is saved, the
 * getters return an empty string, 0 and false.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Platform;
using Avalonia.Platform.Storage;
using Avalonia.Threading;
using Avalonia.VisualTree;

namespace Dorbevo
{
internal static class FolderSettings
{
	/// <summary>
	/// Stored key names; renaming one makes earlier saved values unreachable, since reads then fall
	/// back to their defaults.
	/// </summary>
	private const string LastSaveSnippetFolderKey = "last_save_snippet_dir";
	private const string LastInsertFileFolderKey = "last_insert_file_dir";
	private const string LastOptionsFolderKey = "last_options_folder";
	private const string LastSourceFolderKey = "last_source_folder";
	private const string LastTargetFolderKey = "last_target_folder";

	public static string LastSaveSnippetFolder
	{
		get
		{
			// An empty string means no folder has been remembered yet.
			return RegistryEditor.GetStringValue(LastSaveSnippetFolderKey, "");
		}
		set
		{
			RegistryEditor.PutStringValue(LastSaveSnippetFolderKey, value);
		}
	}

	public static string LastInsertFileFolder
	{
		get
		{
			return RegistryEditor.GetStringValue(LastInsertFileFolderKey, "");
		}
		set
		{
			RegistryEditor.PutStringValue(LastInsertFileFolderKey, value);
		}
	}

	public static string LastOptionsFolder
	{
		get
		{
			return RegistryEditor.GetStringValue(LastOptionsFolderKey, "");
		}
		set
		{
			RegistryEditor.PutStringValue(LastOptionsFolderKey, value);
		}
	}

	public static string LastSourceFolder
	{
		get
		{
			return RegistryEditor.GetStringValue(LastSourceFolderKey, "");
		}
		set
		{
			RegistryEditor.PutStringValue(LastSourceFolderKey, value);
		}
	}

	public static string LastTargetFolder
	{
		get
		{
			return RegistryEditor.GetStringValue(LastTargetFolderKey, "");
		}
		set
		{
			RegistryEditor.PutStringValue(LastTargetFolderKey, value);
		}
	}

	private const string PreferredHistorySortColumnKey = "preferred_history_sort_column";

	/// <summary>
	/// Index of the column to sort the history by; 0 when nothing was stored.
	/// </summary>
	public static int PreferredHistorySortColumn
	{
		get
		{
			return RegistryEditor.GetIntegerValue(PreferredHistorySortColumnKey, 0);
		}
		set
		{
			RegistryEditor.PutIntegerValue(PreferredHistorySortColumnKey, value);
		}
	}

	private const string PreferHistorySortDescendingKey = "prefer_history_sort_descending";

	public static bool PreferHistorySortDescending
	{
		get
		{
			// false means ascending order until a preference has been saved.
			return RegistryEditor.GetBooleanValue(PreferHistorySortDescendingKey, false);
		}
		set
		{
			RegistryEditor.PutBooleanValue(PreferHistorySortDescendingKey, value);
		}
	}
}

} // End of namespace
