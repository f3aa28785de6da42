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
            this.Title = AppCore.CurrentProductName + " " + Sharp_Conversion_Logic.EncodedStrings._g1270();
            lblPurchase.Content = Sharp_Conversion_Logic.EncodedStrings._g1268() + ":";
            string purchaseUrl = ProductDetails.Copyright_LorriVik_g91(AppCore._currentProductEnum);
            linkPurchasePage.Content = purchaseUrl;
            linkPurchasePage.NavigateUri = new Uri(purchaseUrl);
            lblMessage.Content = AppCore._g33;
        }

        public void cmdClose_Click(object sender, RoutedEventArgs e) // Close method.
        {
            this.Close();
        }
    }
}
