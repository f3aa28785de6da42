/*
 * Gives the main window and the message boxes the names their callers use. Each member forwards to
 * AppWindows' PrivateWindow, ShowInfo, ShowError or AskYesNo, so the behaviour lives there.
 */
using System.Threading.Tasks;
using Avalonia.Controls;

namespace Dorbevo
{
// AppWindows under the members each caller uses.
internal static partial class AppWindows
{
	public static winMain mainWindow => PrivateWindow;
	/// <summary>
	/// Of the three window members, only _sMainWindow can also replace PrivateWindow; the other two
	/// just read it.
	/// </summary>
	public static winMain _sMainWindow { get => PrivateWindow; set => PrivateWindow = value; }
	public static winMain FolderConverter => PrivateWindow;

	public static Task _g2458(Window owner, string message) => ShowInfo(owner, message);

	public static Task Inform(string message) => ShowInfo(message);
	public static Task ShowMessageAsync(string message) => ShowInfo(message);
	public static Task ShowMessageAsync(Window owner, string message) => ShowInfo(owner, message);
	public static Task ShowMessage(Window owner, string message) => ShowInfo(owner, message);
	public static Task DisplayMessageBox(Window owner, string message) => ShowInfo(owner, message);
	public static Task MsgBoxAsync(Window owner, string message) => ShowInfo(owner, message);
	public static Task ShowOKDialog(Window owner, string message) => ShowInfo(owner, message);
	/// <summary>
	/// Show opens the error box, not the info box that the other owner-and-message overloads open.
	/// </summary>
	public static Task Show(Window owner, string message) => ShowError(owner, message);
	public static Task ShowErrorAsync(Window owner, string message) => ShowError(owner, message);
	public static Task<bool> ConfirmAsync(Window owner, string message) => AskYesNo(owner, message);

	// A message, or with askYesNo a question: true when answered yes.
	public static async Task<bool> ShowAsync(Window owner, string message, bool askYesNo = false)
	{
		if (askYesNo)
			return await AskYesNo(owner, message);

		// Without askYesNo, the message is only shown and true is returned, so a true result does
		// not always mean a question was answered yes.
		await ShowInfo(owner, message);
		return true;
	}
}

} // End of namespace
