/*
 * Shows a window saying the one-year Premium Edition license has expired, with the latest build
 * date, the user's build date, the expiration date when known, and a link to the renewal page. The
 * startup flag decides whether the opt-out checkbox is visible and whether closing saves its state
 * to user settings.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using System;

namespace Dorbevo {

internal partial class winPremiumEditionRenewal : Window {

    //============================================================================================================
    //============================================================================================================

    private readonly bool _shownAtStartup;

    public winPremiumEditionRenewal() {
        InitializeComponent(true);
    }
    /// <summary>
    /// Chains to the parameterless constructor so the controls exist before their contents are set
    /// below.
    /// </summary>
    public winPremiumEditionRenewal(bool shownAtStartup) : this() {
        Title = AppCore.CurrentProductName + " Premium Edition Expired";
        _shownAtStartup = shownAtStartup;
        if (!shownAtStartup) {
            chkBypassRenewalNotification.IsVisible = false;
        }
        lblLatestBuildDate.Content = "The date of the latest available version is " + LatestVersion.BuildDate;
        lblBuildDateOfUserVersion.Content = AppCore.UserBuildDateText;
        DateTime expirationDate = LicenseInfo.PremiumExpirationDate;
        // DateTime.MinValue stands for an unknown expiration date, so the caption then leaves the
        // date out.
        if (expirationDate != DateTime.MinValue) {
            lblCaption.Content = "Your one-year Premium Edition license expired " + expirationDate.ToLongDateString() + " - buy a new license at";
        }
        else {
            lblCaption.Content = "Your one-year Premium Edition license has expired - buy a new license at";
        }
        string latestRenewalPage = RenewalLinks.GetRenewalPage(AppCore._currentProductEnum);
        linkRenewal.Content = latestRenewalPage;
        // The Uri constructor throws if the page string is not an absolute URI.
        linkRenewal.NavigateUri = new Uri(latestRenewalPage);
    }

    //============================================================================================================

    public void cmdClose_Click(object sender, RoutedEventArgs e) {
        // The checkbox is hidden when the window is not shown at startup, so its state is only
        // saved in that case.
        if (_shownAtStartup) {
            UserSettings.BypassRenewalNotification = chkBypassRenewalNotification.IsChecked.Value;
        }
        Close();
    }

    //============================================================================================================
    //============================================================================================================
}
}
