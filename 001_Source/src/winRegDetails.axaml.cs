/*
 * Runs a dialog that reads an order number and a registration code, validating each field in turn
 * and refocusing the field that fails. Passing values go to __Utility.GetNewClient. Only when that
 * returns true does __Utility.SaveOrderAndRegInfo store them, and Proceed and _RegDetailsResult
 * become true and OK just before Close. Cancel, or closing the window directly, leaves them false
 * and Cancel, so callers must check them after the dialog ends.
 */
using System;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Media;

namespace Dorbevo
{
    internal partial class winRegDetails : Window, IRegDetailsWindow
    {
        /// <summary>
        /// Backing flag for Proceed, set true only in the success branch of cmdUnlock_Click.
        /// </summary>
        private bool _proceed;
        
        public _RegDetailsResult _RegDetailsResult { get; private set; } = _RegDetailsResult.Cancel;

        public winRegDetails()
        {
            InitializeComponent();
            // Returning early in design mode keeps the purchase URL lookup and label choice out of
            // designer previews.
            if (Avalonia.Controls.Design.IsDesignMode)
            	return;

            mskOrderNumber.SelectionStart = 0;
            // When __Utility.__isStudentReg is set, the labels ask for a "New" code and order
            // number.
            if (__Utility.__isStudentReg)
            {
                lblRegCode.Content = "New registration code";
                lblOrderNumber.Content = "New order number";
            }
            else
            {
                lblRegCode.Content = "Registration code";
                lblOrderNumber.Content = "Order number";
            }
            string url = ProductUrls.GetPurchaseUrl(AppCore._currentProductEnum);
            // The link displays the same URL it navigates to.
            linkPurchasePage.Content = url;
            linkPurchasePage.NavigateUri = new Uri(url);
        }
        
        protected override void OnOpened(EventArgs e)
        {
            base.OnOpened(e);
            // Focus waits for OnOpened so the order number field is ready for input when the
            // window appears.
            mskOrderNumber.Focus(NavigationMethod.Unspecified);
        }

        public bool Proceed
        {
        	get
        	{
        		return _proceed;
        	}
        }
        
        private void cmdCancel_Click(System.Object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private async void cmdUnlock_Click(System.Object sender, RoutedEventArgs e)
        {
            // Trimming underscores first, then whitespace, means "__12345 " becomes "12345".
            string mskOrderNumberText = mskOrderNumber.Text.Trim('_').Trim();
            if (mskOrderNumberText.Length == 0)
            {
                await UC.MsgBoxAsync(this, "Enter your order number.");
                mskOrderNumber.Focus(NavigationMethod.Unspecified);
                return;
            }
            int orderNumber;
            // A failed parse, including overflow, leaves orderNumber at 0, which the next check
            // reports as a wrong digit count.
            int.TryParse(mskOrderNumberText, out orderNumber);
            if (orderNumber == 0)
            {
                await UC.MsgBoxAsync(this, "The order number should be 5 digits.");
                mskOrderNumber.Focus(NavigationMethod.Unspecified);
                return;
            }
            // Numbers like 5000 parse but fall below 10000 and get the "check the order number"
            // message instead.
            if (orderNumber < 10000 || orderNumber > 80000)
            {
                await UC.MsgBoxAsync(this, "Please check the order number you received after purchasing.");
                mskOrderNumber.Focus(NavigationMethod.Unspecified);
                return;
            }

            // The cleaned code, without trailing dots, is what gets validated, saved and shown in
            // any error.
            string regCode = TextUtil.RemoveStuff(txtRegCode.Text).TrimEnd('.');
            if (regCode.Length == 0)
            {
                await UC.MsgBoxAsync(this, "Enter your registration code.");
                txtRegCode.Focus(NavigationMethod.Unspecified);
                return;
            }

            if (regCode == __Utility.invalidRegistrationCode)
            {
                await UC.MsgBoxAsync(this, "Enter the new registration code you received after purchasing.");
                txtRegCode.Focus(NavigationMethod.Unspecified);
                return;
            }

            // Generate the key from the reg code to ensure that it's valid
            if (__Utility.GetNewClient(regCode, mskOrderNumberText))
            {
                // State is set and saved only after GetNewClient accepts the pair, so a rejected
                // code stores nothing.
                _proceed = true;

                // Save order and reg info
                __Utility.SaveOrderAndRegInfo(regCode, mskOrderNumberText);
                this._RegDetailsResult = _RegDetailsResult.OK;
                this.Close();
            }
            else
            {
                // On rejection the dialog stays open with both fields unchanged for correction.
                await UC.ShowErrorAsync(this, RegMessages.getInvalidRegistrationCodeFormatMessage() + " (" + regCode + "). " + RegMessages.getToCheckCodeMessage() + ".");
            }
        }

        private void mskOrderNumber_GotFocus(System.Object sender, GotFocusEventArgs e)
        {
            // Clearing the selection on every focus gain places the caret at position 0.
            mskOrderNumber.SelectionStart = 0;
            mskOrderNumber.SelectionEnd = 0;
        }
    }
}
