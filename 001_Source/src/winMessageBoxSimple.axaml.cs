/*
 * Shows a message with an icon, titled with the product name, until OK closes it.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Media;

namespace Dorbevo
{
    // A message with an icon and an OK button.
    internal partial class winMessageBoxSimple : Window
    {
        public winMessageBoxSimple()
        {
            InitializeComponent();
        }

        public winMessageBoxSimple(string message, IImage icon) : this()
        {
            // Chained to the parameterless constructor so InitializeComponent has created
            // lblMessage and imgIcon before they are set.
            Title = AppCore.CurrentProductName;
            lblMessage.Text = message;
            imgIcon.Source = icon;
        }

        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
