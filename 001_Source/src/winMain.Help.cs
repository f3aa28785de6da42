/*
 * Runs the main window's start-up licence sequence and answers the Help-menu commands.
 * RunStartupLicenceChecks, started from OnOpened, follows a fixed order: the edition-dependent
 * menu and caption, the one-time agreement, three server downloads, licence initialisation and
 * registration reading, the edition applied again, then the renewal dialog. The update check uses
 * the same ServerData version state as that start-up download and loads it again only while it is
 * still unknown.
 */
using System;
using Avalonia.Controls;
using Avalonia.Controls.CalnoTia.CodeConverter;
using Avalonia.Interactivity;

namespace Dorbevo
{
    // The Help menu, the licence windows and the edition shown by the main window.
    partial class winMain : Window
    {
        // At the start: the license agreement until it is accepted once (declining ends the program), the stored
        // registration read through the licence logic the console uses, and the renewal notice when it has expired.
        private async void RunStartupLicenceChecks()
        {
            // Applied before anything is awaited so the window shows a menu and caption at once;
            // repeated below after the licence has been read.
            CustomizeMenuForEdition();
            SetMainCaption();

            // The flag is written only after acceptance, so any other outcome closes the window
            // and the agreement is shown again at the next start.
            if (!UserSettings.GetBool(FIRST_USE_EULA, false))
            {
                winEUA eua = new(false);
                await eua.ShowDialog(this);
                if (!eua.Accepted)
                {
                    Close();
                    return;
                }
                UserSettings.SetBool(FIRST_USE_EULA, true);
            }

            // Loaded one after another, all before License.Initialize runs.
            await ServerData.LoadVersionInfoAsync();
            await ServerData.LoadRenewalsAsync();
            await ServerData.LoadBlockedUsersAsync();

            License.Initialize(out string rejectedKey);
            // A non-empty rejectedKey is a stored key that failed the format check; it is quoted
            // in the message and start-up goes on.
            if (rejectedKey.Length > 0)
                await UC.MsgBoxAsync(this, RegMessages.getInvalidRegistrationCodeFormatMessage() + " (" + rejectedKey + "). " + RegMessages.getToCheckCodeMessage() + ".");
            LicenseInfo.LoadRegistration(out _); // the console's reading of the same registration (the renewal notice's expiration date)

            CustomizeMenuForEdition();
            SetMainCaption();

            // With BypassRenewalNotification set, the dialog stays hidden even while the licence
            // is expired.
            if (License.IsExpired && !UserSettings.BypassRenewalNotification)
                await new winPremiumEditionRenewal(true).ShowDialog(this);
        }

        private void CustomizeMenuForEdition()
        {
            // The upgrade entry and toolbar button appear only in the free edition, and the first
            // tab's header mentions projects only outside it.
            this.FindControl<MenuItem>("mnuUpgrade").IsVisible = EditionInfo.IsFreeEdition;
            this.FindControl<Button>("tbUpgrade").IsVisible = EditionInfo.IsFreeEdition;
            ((TabItem)tabMain.Items[0]).Header = EditionInfo.IsFreeEdition ? "Folder Converter" : "Project & Folder Converter";
        }

        private void SetMainCaption()
        {
            Title = AppCore.CurrentProductName + (EditionInfo.IsFreeEdition ? " - Free Edition" : " - Premium Edition");
        }

        private async void mnuAbout_Click(object sender, RoutedEventArgs e)
        {
            await new winAbout().ShowDialog(this);
        }

        private async void tbHelp_Click(object sender, RoutedEventArgs e)
        {
            // The snippet tab gets its own help text; every other tab gets the folder converter's
            // tooltip text.
            if (tabMain.SelectedIndex == (int)TheTabPages.Snippet)
                await new winHelp("Snippet Converter", QuickConvert.SnippetConverterHelpText).ShowDialog(this);
            else
                await new winHelp("Folder Converter", ProjectConversion.FolderConverterToolTipText).ShowDialog(this);
        }

        private async void mnuDiagnostics_Click(object sender, RoutedEventArgs e)
        {
            await new winDiagnostics().ShowDialog(this);
        }

        private async void mnuWebSite_Click(object sender, RoutedEventArgs e)
        {
            await Exe.BrowseTheWeb(ProductDetails.GetWebsite(AppCore._currentProductEnum));
        }

        private async void mnuContactSupport_Click(object sender, RoutedEventArgs e)
        {
            await Exe.BrowseTheWeb(UpdateLogic.SupportPageUriString);
        }

        // The newest version as the licence server's version information gives it (ServerData, as the console reads it).
        private async void mnuUpdates_Click(object sender, RoutedEventArgs e)
        {
            // UnknownVersion means the version information never arrived, for example because the
            // start-up download failed, so one more download is tried.
            if (ServerData.LatestVersion == ServerData.UnknownVersion)
                await ServerData.LoadVersionInfoAsync();

            // Any text difference from VersionText counts as a new version and opens the product
            // web site after the message.
            if (ServerData.LatestVersion == ServerData.UnknownVersion)
                await UC.MsgBoxAsync(this, "The newest version can't be checked: " + ServerData.Address + " does not answer.");
            else if (ServerData.LatestVersion != AppCore.VersionText)
            {
                await UC.MsgBoxAsync(this, "Version " + ServerData.LatestVersion + " is available (this is version " + AppCore.VersionText + ").");
                await Exe.BrowseTheWeb(ProductDetails.GetWebsite(AppCore._currentProductEnum));
            }
            else
                await UC.MsgBoxAsync(this, "You have the newest version (" + AppCore.VersionText + ").");
        }

        private void tbNewBuild_Click(object sender, RoutedEventArgs e)
        {
            // Same check as the menu entry; the toolbar button has no behaviour of its own.
            mnuUpdates_Click(sender, e);
        }
    }
}
