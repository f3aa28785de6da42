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
            this.Title = AppCore.CurrentProductName + " " + Sharp_Conversion_Logic.EncodedStrings.FreeEdition();
            lblPurchase.Content = Sharp_Conversion_Logic.EncodedStrings.PurchaseLicenseAt() + ":";
            string purchaseUrl = ProductDetails.GetOrderPage(AppCore._currentProductEnum);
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
