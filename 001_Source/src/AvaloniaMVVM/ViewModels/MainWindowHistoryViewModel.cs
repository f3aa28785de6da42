/*
 * Turns the stored conversion history into bindable rows: the constructor walks the shared history
 * list in order and wraps each string array in a read-only HistoryItem.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace AvaloniaMVVM.ViewModels;

public partial class MainWindowHistoryViewModel : ViewModelBase
{
	public ObservableCollection<HistoryItem> _historyItemList { get; }

	[DynamicDependency(DynamicallyAccessedMemberTypes.All, typeof(HistoryItem))]
	public MainWindowHistoryViewModel()
	{
		_historyItemList = new ObservableCollection<HistoryItem>();

		foreach (string[] properties in HistoryState.s_conversionHistory)
		{
			// Each array must hold at least four entries, read as source, target, date and
			// original messages; a shorter array throws IndexOutOfRangeException.
			_historyItemList.Add(new HistoryItem(properties[0], properties[1], properties[2], properties[3]));
		}
	}
}

public partial class HistoryItem
{
	public string _sourceLocation { get; }
	public string _targetLocation { get; }
	public string _dateConverted { get; }
	public string _originalMessages { get; }

	public HistoryItem(string sourceLocation, string targetLocation, string dateConverted, string originalMessages)
	{
		_sourceLocation = sourceLocation;
		_targetLocation = targetLocation;
		_dateConverted = dateConverted;
		_originalMessages = originalMessages;
	}
}
