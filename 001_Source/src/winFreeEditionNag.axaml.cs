/*
 * Sets up a window whose title, labels, link and message are filled in when it is built, from
 * AppCore values and helper calls; the close handler just closes it.
 */
using System;

using Avalonia.Controls;
using Avalonia.Interactivity;
using System.Diagnostics.CodeAnalysis;

namespace Dorbevo
{
    internal partial class winFreeEditionNag : Window
    {
        public winFreeEditionNag()
        {
            InitializeComponent();
            this.Title = AppCore.CurrentProductName + " " + _g1253._g1270();
            lblPurchase.Content = _g1253._g1268() + ":";
            string purchaseUrl = _g87.Copyright_LorriVik_g91(AppCore._currentProductEnum);
            linkPurchasePage.Content = purchaseUrl;
            // new Uri throws if the string is not a valid absolute URI, so the window's
            // constructor would fail.
            linkPurchasePage.NavigateUri = new Uri(purchaseUrl);
            lblMessage.Content = AppCore._g33;
        }

        public void cmdClose_Click(object sender, RoutedEventArgs e) // Close method.
        {
            this.Close();
        }
    }
}
