/*
 * Asks a yes-or-no question in a window titled with the product name and leaves the answer in
 * _answeredYes, for the caller to read after the window closes.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;

namespace Dorbevo
{
    // A question answered with Yes or No (_answeredYes); Enter answers the default button.
    internal partial class winMessageBoxYesNo : Window
    {
        /// <summary>
        /// Stays false for No and for any other way of closing the window.
        /// </summary>
        public bool _answeredYes;

        public winMessageBoxYesNo()
        {
            InitializeComponent();
        }

        public winMessageBoxYesNo(string message, bool yesIsDefault) : this()
        {
            Title = AppCore.CurrentProductName;
            lblMessage.Text = message;
            // Exactly one of the two buttons is the default.
            cmdYes.IsDefault = yesIsDefault;
            cmdNo.IsDefault = !yesIsDefault;
        }

        private void cmdYes_Click(object sender, RoutedEventArgs e)
        {
            _answeredYes = true;
            Close();
        }

        private void cmdNo_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
