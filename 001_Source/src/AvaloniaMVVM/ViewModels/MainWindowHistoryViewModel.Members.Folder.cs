using System.Collections.ObjectModel;

namespace AvaloniaMVVM.ViewModels;

// The names the main window's history grid binds to (ItemsSource "ConversionHistory" and its four columns).
public partial class MainWindowHistoryViewModel
{
	/// <summary>
	/// This returns the same collection, not a copy. The grid binds by these names, so renaming
	/// them breaks the grid.
	/// </summary>
	public ObservableCollection<HistoryItem> ConversionHistory => _historyItemList;
}

public partial class HistoryItem
{
	public string OriginalSource => _sourceLocation;
	public string ConvertedOutput => _targetLocation;
	public string DateConverted => _dateConverted;
	public string OriginalMessages => _originalMessages;
}
