/*
 * Fills the About window from product, edition and registration data, and declares the main
 * window's tab-page indices. The constructor loads the layout and returns early in the designer.
 * Otherwise it branches on edition: the free branch hides the registration code and expiry rows
 * and shrinks the window to match. The premium branch shows the code, the order number when one is
 * stored, and an expiry line unless a license check says it never expires.
 */
namespace Dorbevo
{
	internal partial class winMain : Avalonia.Controls.Window
	{
		/// <summary>
		/// Aggregate is 0 and Snippet is 1, following declaration order.
		/// </summary>
		private enum TheTabPages: int
		{
			Aggregate,
			Snippet
		}
	}

	internal partial class winAbout : Avalonia.Controls.Window
	{
		public winAbout()
		{
			InitializeComponent(true);
			// The designer preview stops here, before any registration or license data is read.
			if (Avalonia.Controls.Design.IsDesignMode)
			{
				return;
			}
			Title = "About " + AppCore.CurrentProductName;
			txtWarning.Text = "Warning: This software is protected by copyright law and international treaties. " + "Unauthorized distribution or reproduction of this program, or any portion of it, may result in severe civil or criminal penalties, and will be prosecuted to the maximum extent possible under the law.";
			lblCopyright.Content = "Copyright © " + CopyrightInfo.CopyrightYearRange(AppCore._currentProductEnum) + " " + AppCore.CompanyName + " Inc.";
			lblVersionDate.Content = AppCore.VersionDate;
			var txtOrderNumber_text = Registration.OrderNumber;
			if (Edition.IsFree)
			{
				lblProductAndVersionNumber.Content = AppCore.CurrentProductName + " - Free Edition (version 26.1.1513)";
				lblRegCode.IsVisible = false;
				txtRegCode.IsVisible = false;
				lblLicenseExpiry.IsVisible = false;
				// A free edition that still has a stored order number shows it, labelled as
				// expired.
				if (txtOrderNumber_text.Length > 0)
				{
					lblOrderNumber.Content = "Expired order number";
					txtOrderNumber.Text = txtOrderNumber_text;
					txtOrderNumber.SelectionStart = 0;
					// Only the expiry row is hidden here, so the window shrinks by that label's
					// height plus 10.
					Height -= lblLicenseExpiry.Height + 10.0;
				}
				else
				{
					lblOrderNumber.IsVisible = false;
					txtOrderNumber.IsVisible = false;
					// Both rows are hidden, so with a 20-high label and a 25-high box the height
					// drops by 65.
					Height -= lblLicenseExpiry.Height + txtOrderNumber.Height + 20.0;
				}
			}
			else
			{
				lblProductAndVersionNumber.Content = AppCore.CurrentProductName + " - Premium Edition (version 26.1.1513)";
				txtRegCode.Text = Registration.RegistrationCode;
				txtRegCode.SelectionStart = 0;
				if (txtOrderNumber_text.Length > 0)
				{
					txtOrderNumber.Text = txtOrderNumber_text;
					txtOrderNumber.SelectionStart = 0;
				}
				else
				{
					lblOrderNumber.IsVisible = false;
					txtOrderNumber.IsVisible = false;
				}
				// The order-based check runs only when the general one is false, and either one
				// hides the expiry label.
				if (LicenseTerms.NeverExpires)
				{
					lblLicenseExpiry.IsVisible = false;
				}
				else if (LicenseTerms.OrderNeverExpires(Registration.OrderNumber))
				{
					lblLicenseExpiry.IsVisible = false;
				}
				else
				{
					lblLicenseExpiry.Content = Registration.ExpiryDescription;
				}
			}
			lblDeployment.Content = "Platform: Windows Desktop (" + (FlavorConfig.IsMicrosoftStore ? "Microsoft Store" : "direct download") + ")";
		}

		/// <summary>
		/// Closing is the only action; nothing is saved.
		/// </summary>
		public void cmdClose_Click(object sender, Avalonia.Interactivity.RoutedEventArgs e)
		{
			Close();
		}
	}
}
