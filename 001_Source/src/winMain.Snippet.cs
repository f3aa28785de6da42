/*
 * Connects the snippet tab's two text boxes to the conversion logic. SourceCode and OutputCode
 * wrap the boxes and return an empty string for no text; setting the output also re-evaluates the
 * output actions. Conversions, samples and searches all start from handlers here. The find
 * commands choose the source or output search by which box had the focus last.
 */
using System;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Controls.CalnoTia.CodeConverter;

namespace Dorbevo
{
    partial class winMain : Window
    {
        private MenuItem ctxSamples => this.FindControl<MenuItem>("ctxSamples");

        public string SourceCode
        {
            get => txtSnippetSource.Text ?? "";
            set => txtSnippetSource.Text = value;
        }

        public string OutputCode
        {
            get => txtSnippetOutput.Text ?? "";
            set
            {
                txtSnippetOutput.Text = value;
                EnableOutputCodeActions();
            }
        }

        public void SetConvertedCode(string convertedCode)
        {
            OutputCode = convertedCode;
            // Moves the caret to the start of the new output.
            txtSnippetOutput.CaretIndex = 0;
        }

        public void FocusOnSnippetSource()
        {
            txtSnippetSource.Focus();
        }

        private async Task SnippetConvert()
        {
            await QuickConvert.ConvertSnippet(SourceCode, "");
        }

        private async void tbConvert_Click(object sender, RoutedEventArgs e)
        {
            // Index 1 is the snippet tab; any other tab runs the folder conversion handler.
            if (tabMain.SelectedIndex == 1)
                await SnippetConvert();
            else
                cmdConvertAggregate_Click(sender, e);
        }

        private async void ctxConvertSnippet_Click(object sender, RoutedEventArgs e)
        {
            await SnippetConvert();
        }

        // Convert with the default options: the user's options are saved to the temporary options file and restored from it after.
        private async void ctxConvertSnippetUsingDefaultOptions_Click(object sender, RoutedEventArgs e)
        {
            OptionsFileManager.SaveTempOptionsFile();
            DorbevoOptions.ClearAllOptions();
            // finally runs DeleteTempOptionsFile whether or not the conversion throws.
            try
            {
                await SnippetConvert();
            }
            finally
            {
                OptionsFileManager.DeleteTempOptionsFile();
            }
        }

        private void AddSnippetConverterSamples()
        {
            // Adds one menu item per Sample value. Each loop iteration has its own sample
            // variable, so each item's handler converts its own sample; calling this method twice
            // would add every item again.
            foreach (Sample sample in Enum.GetValues<Sample>())
            {
                var item = new MenuItem { Header = Samples.DisplayedName(sample) };
                item.Click += async (sender, e) => await QuickConvert.ConvertSnippet(sample);
                ctxSamples.Items.Add(item);
            }
        }

        private async void mnuFind_Click(object sender, RoutedEventArgs e)
        {
            if (!this.FindControl<MenuItem>("mnuFind").IsEnabled) return;  // Protect against the keyboard shortcut (Ctrl+F) bypassing the disabled state of the menu item.

            if (_lastFocusWasSnippetSource)
                await _sourceSearch.ShowFindWindow(CodeType.Original);
            else
                await _outputSearch.ShowFindWindow(CodeType.Converted);

            // Re-evaluated after the find window has closed.
            EnableFindAgain();
        }

        private void tbFind_Click(object sender, RoutedEventArgs e)
        {
            mnuFind_Click(sender, e);
        }

        private async void mnuFindAgain_Click(object sender, RoutedEventArgs e)
        {
            // The else belongs to the inner if, so nothing runs while CanFindAgain is false.
            if (SearchSettings.CanFindAgain)
                if (_lastFocusWasSnippetSource)
                    await _sourceSearch.FindNext();
                else
                    await _outputSearch.FindNext();
        }
    }
}
