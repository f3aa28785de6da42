/*
 * Exposes the message view models' private backing fields under the property names that the
 * windows' bindings read. All of them are read-only except IsSelected, which writes back to
 * _selected.
 */
using System.Collections.ObjectModel;

namespace AvaloniaMVVM.ViewModels;

// The names the windows' bindings read (winRemainingMessages.axaml, winMessageActivation.axaml).
public partial class MessagesViewModel
{
	public ObservableCollection<Message> MessageList => _messageList;
}

public partial class Message
{
	public string File => _file;
	public int LineNumber => _lineNumber;
	public string LineText => _lineText;
}

public partial class MessageActivationViewModel
{
	public ObservableCollection<SingleMessage> Messages => _messages;
}

public partial class SingleMessage
{
	public bool IsSelected { get => _selected; set => _selected = value; }
	public string MessageText => _text;
}
