/*
 * Lets the user pick the default code page for reading files that have no BOM, and whether UTF-8
 * output gets a BOM. The constructor fills a sorted list with every installed encoding except 1252
 * and 65001, which have their own radio buttons, and then selects the control that matches
 * DorbevoSettings.defaultCodePage. EncodingChanged enables the BOM checkbox and the list only
 * while their own radio button is chosen. OK writes the choice back to DorbevoSettings and reports
 * OK; every other way of closing leaves the result at Cancel.
 */
#region
using Avalonia.Controls;
using Avalonia.Interactivity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Threading.Tasks;
using JavaToCSharp;
#endregion

namespace Dorbevo {

    /// <summary>
    /// Specify various options to be used when reading from and writing to code and text files.
    /// </summary>
    internal partial class winFileEncoding : Window, DorbevoIDialog {

        /// <summary>
        /// Starts as Cancel, so the result only becomes OK after a successful save.
        /// </summary>
        public DorbevoDialogResult DorbevoDialogResult { get; private set; } = DorbevoDialogResult.Cancel;

        public winFileEncoding() {
            InitializeComponent();
        }

        /// <summary>
        /// fromMain only changes the title wording.
        /// </summary>
        public winFileEncoding(bool fromMain) : this() {
            if (fromMain)
                Title = "Please Confirm Your Preferred File Encoding";
            else
                Title = "File Encoding";

            EncodingInfo[] codePages = Encoding.GetEncodings();
            List<string> others = new List<string>();

            // Stays empty if the saved code page is not among the installed encodings, and then no
            // list entry matches it.
            string current = "";
            for (int i = 0; i < codePages.Length; i++) {
                if (codePages[i].CodePage != 1252 && codePages[i].CodePage != 65001) {
                    // SaveFileEncodingOptions reads the number back from the text after
                    // "Codepage", so the two must keep this format.
                    string temp = codePages[i].DisplayName + " - Codepage " + codePages[i].CodePage;
                    others.Add(temp);
                    if (codePages[i].CodePage == DorbevoSettings.defaultCodePage) {
                        current = temp;
                    }

                }
            }

            // The sort is by display text, so entries are in alphabetical order, not numeric
            // order.
            others.Sort();

            foreach (string cp in others) {
                cboOtherCodePages.Items.Add(cp);
            }


            // The BOM checkbox is enabled only for UTF-8, and the list is turned off when a
            // dedicated radio button applies.
            switch (DorbevoSettings.defaultCodePage) {
                case 1252:
                    this.optWesternEuropean.IsChecked = true;
                    cboOtherCodePages.IsEnabled = false;
                    this.chkIncludeBOMForUTF8.IsEnabled = false;
                    break;
                case 65001:
                    this.optUTF8.IsChecked = true;
                    cboOtherCodePages.IsEnabled = false;
                    this.chkIncludeBOMForUTF8.IsChecked = DorbevoSettings.writeFilesWithUTF8BOM;
                    break;
                default:
                    this.optOther.IsChecked = true;
                    this.chkIncludeBOMForUTF8.IsEnabled = false;
                    this.cboOtherCodePages.SelectedItem = current;
                    break;
            }
        }

        /// <summary>
        /// The dialog closes only if the save succeeded, so an Other choice with no list entry
        /// keeps the window open.
        /// </summary>
        public async void cmdOK_Click(object sender, RoutedEventArgs e) {
            if (await SaveFileEncodingOptions())
            {
                this.DorbevoDialogResult = DorbevoDialogResult.OK;
                this.Close();
            }
        }

        public void cmdCancel_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }

        /// <summary>
        /// Acts only when the sender reports itself unchecked, then reads the current UTF-8 and
        /// Other states. Returning to UTF-8 restores the saved BOM preference and drops any unsaved
        /// tick.
        /// </summary>
        private void EncodingChanged(object sender, RoutedEventArgs e) {
            if (sender is RadioButton rb) {
                if (rb.IsChecked == false) {
                    chkIncludeBOMForUTF8.IsEnabled = this.optUTF8.IsChecked.GetValueOrDefault();
                    if (optUTF8.IsChecked.GetValueOrDefault())
                    {
                        chkIncludeBOMForUTF8.IsChecked = DorbevoSettings.writeFilesWithUTF8BOM;
                    }
                    cboOtherCodePages.IsEnabled = this.optOther.IsChecked.GetValueOrDefault();
                }
            }
        }

        /// <summary>
        /// Checks UTF-8, then Western European, then the list. The BOM setting changes only in the
        /// UTF-8 branch.
        /// </summary>
        private async Task<bool> SaveFileEncodingOptions() {
            if (optUTF8.IsChecked.GetValueOrDefault())
            {
                DorbevoSettings.defaultCodePage = 65001;
                DorbevoSettings.writeFilesWithUTF8BOM = chkIncludeBOMForUTF8.IsChecked.GetValueOrDefault();
                return true;
            }

            if (optWesternEuropean.IsChecked.GetValueOrDefault())
            {
                DorbevoSettings.defaultCodePage = 1252;
                return true;
            }

            if (cboOtherCodePages.SelectedIndex > -1) {
                string item = cboOtherCodePages.SelectedItem.ToString();
                int index = item.IndexOf("Codepage");
                // For example, "Greek (ISO) - Codepage 28597" gives " 28597", which is trimmed and
                // converted to 28597.
                DorbevoSettings.defaultCodePage = Convert.ToInt32(item.Substring(index + "Codepage".Length).Trim());
                return true;
            }

            // This is reached when Other is chosen with nothing selected. The method returns false
            // so the caller does not close.
            await DorbevoDialogs.ShowOKDialog(this, "Select an encoding.");
            this.cboOtherCodePages.Focus();
            return false;
        }


        public async void cmdHelp_Click(object sender, RoutedEventArgs e) {
            string message = "The converter detects input file encoding from " +
              "the byte order mark (BOM), but if the BOM is missing the " +
              "converter assumes by default that the file encoding is UTF-8." +
              "\n\nYou can use this option to specify a different default " +
              "encoding to use in the absence of a BOM." +
              "\n\nOutput is written in the same encoding as " +
              "the encoding detected for the original file, or your default encoding option if the original " +
              "coding was not detected via the BOM." +
              "\n\nFor UTF-8, you can choose whether or not to include the BOM " +
              "for the output - this is normally used in Windows environments.";

            // The help window opens modally over this dialog, using the dialog's current title.
            await new winHelp(this.Title, message).ShowDialog(this);
        }

    }
}
