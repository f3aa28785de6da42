/*
 * Gives the view a bindable copy of the shared custom conversion strings, taken once when the view
 * model is constructed.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace AvaloniaMVVM.ViewModels;

public class CustomStringReplacementsViewModel : ViewModelBase
{
	public ObservableCollection<ConversionString> _stringReplacementList { get; }

	public CustomStringReplacementsViewModel()
	{
		_stringReplacementList = new ObservableCollection<ConversionString>(CustomStringState.s_customConversionStrings);
	}
}
