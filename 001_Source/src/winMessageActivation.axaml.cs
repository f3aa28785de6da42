/*
 * Edits the converter's note, warning and task comment prefixes and chooses which conversion
 * messages are on or off. The constructor copies the current prefixes from
 * Options.ConverterOptions into the text boxes and binds the message grid to a new view model.
 * Select All and Select None only change each message's _selected flag in that view model. OK then
 * writes the prefixes back and pushes every message's flag to NotConvertedText, while Cancel
 * closes without saving anything.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Threading;

using AvaloniaMVVM.ViewModels;
using System;

namespace Dorbevo
{
    internal partial class winMessageActivation : Window
    {
        private readonly MessageActivationViewModel _viewModel;

        /// <summary>
        /// Starts as Cancel, so closing through Cancel or the window frame reports Cancel; only
        /// cmdOK_Click changes it.
        /// </summary>
        public DialogResult DialogResult { get; private set; } = DialogResult.Cancel;

        public winMessageActivation()
        {
            InitializeComponent();

            // In design mode the constructor returns before reading Options, so _viewModel stays
            // unset and the handlers that use it cannot run there.
            if (Avalonia.Controls.Design.IsDesignMode == true)
                return;

            Title = "Conversion Message Options";

            txtNotePrefix.Text = Options.ConverterOptions.NotePrefix;
            txtNotePrefix.SelectionStart = 0;

            txtWarningPrefix.Text = Options.ConverterOptions.WarningPrefix;
            txtTaskPrefix.Text = Options.ConverterOptions.TaskPrefix;

            _viewModel = new MessageActivationViewModel();
            grdMessageList.DataContext = _viewModel;
        }

        protected override void OnOpened(EventArgs e)
        {
            base.OnOpened(e);

            if (Avalonia.Controls.Design.IsDesignMode == true)
                return;

            // Centering happens in OnOpened rather than the constructor, after the window has
            // opened on its owner.
            winDialogHelper.MakeDialogAppearCenteredOnOwner(this);
        }

        protected override void OnClosing(WindowClosingEventArgs e)
        {
            base.OnClosing(e);

            // The position is saved on every close, whether the user chose OK or Cancel.
            winDialogHelper.RememberDialogPosition(this);
        }

        public void cmdOK_Click(object _p0, Avalonia.Interactivity.RoutedEventArgs e)
        {
            Options.ConverterOptions.NotePrefix = txtNotePrefix.Text;
            Options.ConverterOptions.WarningPrefix = txtWarningPrefix.Text;
            Options.ConverterOptions.TaskPrefix = txtTaskPrefix.Text;

            // Each message is written back: selected ones are enabled and the rest are explicitly
            // disabled, so the stored state matches the grid.
            foreach (SingleMessage message in _viewModel._messages)
            {
                if (message._selected)
                {
                    NotConvertedText.EnableMessage(Messages.MessageEnumToMessageName(message._messageEnum));
                }
                else
                {
                    NotConvertedText.SetMessageEnabledState(Messages.MessageEnumToMessageName(message._messageEnum), false);
                }
            }

            // Set before Close so a caller awaiting the dialog sees OK once it has closed.
            DialogResult = DialogResult.OK;

            Close();
        }

        public void cmdCancel_Click(object _p0, Avalonia.Interactivity.RoutedEventArgs e)
        {
            Close();
        }

        private void cmdMessagesSelectAll_Click(object _p0, Avalonia.Interactivity.RoutedEventArgs e)
        {
            foreach (SingleMessage message in _viewModel._messages)
            {
                message._selected = true;
            }

            // Force the DataGrid to Update
            grdMessageList.DataContext = null;
            grdMessageList.DataContext = _viewModel;
        }

        private void cmdMessagesSelectNone_Click(object _p0, Avalonia.Interactivity.RoutedEventArgs e)
        {
            foreach (SingleMessage message in _viewModel._messages)
            {
                message._selected = false;
            }

            // Force the DataGrid to Update
            grdMessageList.DataContext = null;
            grdMessageList.DataContext = _viewModel;
        }

        public async void cmdHelp_Click(object _p0, Avalonia.Interactivity.RoutedEventArgs e)
        {
            await new winHelp(Title, "On this options dialog, you can customize the comment prefixes that the converter uses for messages and also toggle the messages that the converter includes in the output on or off.\n\nYou can easily set all or none to display via the 'Select All' and 'Select None' buttons.").ShowDialog(this);
        }
    }
}
