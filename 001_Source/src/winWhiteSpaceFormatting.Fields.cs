/*
 * Holds state for a dialog window: six read-only flags, a callback shared by every instance, and a
 * result that reads Cancel until code inside the class sets it.
 */
using System;
using JavaToCSharpLogic;
using Avalonia.Controls;
using Avalonia;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Threading;


namespace Dorbevo
{
	internal partial class winWhiteSpaceFormatting : Avalonia.Controls.Window, IDialogWindow
	{
		private readonly bool _loadingBraceOptions;
		private readonly bool _loadingSpacingOptions;
		private readonly bool _loadingControlStructureOptions;
		private readonly bool _loadingMethodDeclarationsOptions;
		private readonly bool _loadingMethodCallsOptions;
		private readonly bool _loadingStringConcatenationOptions;

		/// <summary>
		/// Static, so one value serves all open instances of this window at once.
		/// </summary>
		private static System.Action<object> callback;

		public DialogResult DialogResult { get; private set; } = DialogResult.Cancel;
	}
}
