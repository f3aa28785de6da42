using System;

using Avalonia.Controls;
using Avalonia.Interactivity;

namespace Dorbevo
{
    internal partial class winHelp : Window
    {
        public winHelp()
        {
            // Runs first for both constructors, so txtHelp exists before the titled constructor
            // writes to it.
            InitializeComponent();
        }

        // Constructor with help topic title and text as parameters.
        public winHelp(String title, String text) : this()
        {
            this.Title = "Help: " + title;
            txtHelp.Text = text + "\r\n";
        }

        public void cmdClose_Click(object sender, RoutedEventArgs e) // Close method.
        {
            this.Close();
        }
    }
}
