// The result of a dialog, and the window that gives one: one enum and one interface under every name the windows use.
internal enum DialogResult
{
	/// <summary>
	/// OK is the enum's default value, 0, so a result that was never set reads as OK.
	/// </summary>
	OK,
	Cancel
}

// Every options dialog that winFindInOptionDialogs opens gives its result through this (IDialogResultWindow._g2693).
internal interface IDialogResultWindow
{
	DialogResult _g2693 { get; }
}
