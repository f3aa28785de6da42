using System.Linq;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Media;

namespace Dorbevo
{
    // Picks a font name and size: _selectedFontName is "" when cancelled.
    internal partial class winFontDialog : Window
    {
        public string _selectedFontName = "";
        public int _selectedFontSize;

        public winFontDialog()
        {
            InitializeComponent();
        }

        public winFontDialog(string title, string fontName, int fontSize) : this()
        {
            Title = title;
            // The current name is appended so it can be selected even when the system lacks it.
            // Distinct drops it again when it is installed.
            cboFontName.ItemsSource = FontManager.Current.SystemFonts.Select(font => font.Name).Append(fontName).Distinct().Order().ToList();
            cboFontName.SelectedItem = fontName;
            nudFontSize.Value = fontSize;
        }

        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            _selectedFontName = (string)cboFontName.SelectedItem;
            // An empty size box falls back to the box's minimum.
            _selectedFontSize = (int)(nudFontSize.Value ?? nudFontSize.Minimum);
            Close();
        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
