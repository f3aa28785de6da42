/*
 * Lists every known conversion message for the view, pairing each entry of the shared message
 * table with whether it is currently selected, and sorts the list by text before wrapping it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace AvaloniaMVVM.ViewModels;

public partial class MessageActivationViewModel : ViewModelBase
{
	public ObservableCollection<SingleMessage> _messages { get; }

	[DynamicDependency(DynamicallyAccessedMemberTypes.All, typeof(SingleMessage))]
	public MessageActivationViewModel()
	{
		var messages = new List<SingleMessage>();

		foreach (var item in ConversionState.s_conversionMessages)
		{
			// is the message in our persistent collection?
			messages.Add(new SingleMessage(item.Key, item.Value.ToString(), ConversionState.IsMessageSelected(item.Key)));
		}

		// sort the messages by text
		messages.Sort((x, y) => x._text.CompareTo(y._text));

		_messages = new ObservableCollection<SingleMessage>(messages);
	}
}

public partial class SingleMessage
{
	public Messages _messageEnum { get; }
	public string _text { get; }
	public bool _selected { get; set; }

	public SingleMessage(Messages messageEnum, string text, bool selected)
	{
		_messageEnum = messageEnum;
		_text = text;
		_selected = selected;
	}
}
