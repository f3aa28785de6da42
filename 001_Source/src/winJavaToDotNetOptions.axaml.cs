/*
 * A dialog window that lets the user edit six converter settings held in the shared
 * Options.Instance singleton. The constructor copies each setting into a checkbox. OK writes every
 * checkbox back to Options.Instance and reports OK. Closing any other way leaves the settings
 * untouched and reports Cancel. Help opens a modal explanation window owned by this dialog.
 */
using System;

using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;

using JavaToCSharpLogic;

namespace Dorbevo
{
    internal partial class winJavaToDotNetOptions : Avalonia.Controls.Window, IDialogResultWindow
    {
        public winJavaToDotNetOptions()
        {
            this.InitializeComponent();

            // Returns early in the designer previewer, so the checkboxes keep their markup
            // defaults instead of reading the shared options.
            if (Design.IsDesignMode)
                return;
            
            this.Title = "Java Class Library to .NET Options";
            // Each checkbox mirrors exactly one Options.Instance flag, and cmdOK_Click writes the
            // same pairs back.
            chkNullableDateTime.IsChecked = Options.Instance.ConvertJavaTimeToSystemTime;
            chkNullableDecimal.IsChecked = Options.Instance.ConvertJavaBigDecimalToSystemDecimal;
            chkNullableGuid.IsChecked = Options.Instance.ConvertJavaUUIDToSystemGuid;
            chkNullableBigInteger.IsChecked = Options.Instance.ConvertJavaBigIntegerToSystemNumericsBigInteger;
            chkUseStringComparisonOrdinalForStringMethods.IsChecked = Options.Instance.UseStringComparisonOrdinalForStringMethods;
            chkConvertHashMapGetToStrictEquivalent.IsChecked = Options.Instance.ConvertHashMapGetAndHashTableGetToStrictEquivalent;
        }

        /// <summary>
        /// Closes without touching Options.Instance, so Result stays at its Cancel default.
        /// </summary>
        private void cmdCancel_Click(object? _p0, RoutedEventArgs e)
        {
            Close();
        }

        private void cmdOK_Click(object? _p0, RoutedEventArgs e)
        {
            // The null-forgiving .Value requires each checkbox to hold true or false, because a
            // null IsChecked would throw InvalidOperationException here.
            Options.Instance.ConvertJavaTimeToSystemTime = chkNullableDateTime.IsChecked!.Value;
            Options.Instance.ConvertJavaBigDecimalToSystemDecimal = chkNullableDecimal.IsChecked!.Value;
            Options.Instance.ConvertJavaUUIDToSystemGuid = chkNullableGuid.IsChecked!.Value;
            Options.Instance.ConvertJavaBigIntegerToSystemNumericsBigInteger = chkNullableBigInteger.IsChecked!.Value;
            Options.Instance.UseStringComparisonOrdinalForStringMethods = chkUseStringComparisonOrdinalForStringMethods.IsChecked!.Value;
            Options.Instance.ConvertHashMapGetAndHashTableGetToStrictEquivalent = chkConvertHashMapGetToStrictEquivalent.IsChecked!.Value;
            
            // Result is set before Close, so a caller awaiting the dialog sees OK once it returns.
            Result = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Starts as Cancel, and only cmdOK_Click changes it, so every other way of closing reports
        /// Cancel.
        /// </summary>
        public DialogResult Result { get; private set; } = DialogResult.Cancel;

        /// <summary>
        /// Passes this window's title and the help text to winHelp, then awaits it as a modal
        /// dialog owned by this window.
        /// </summary>
        public async void cmdHelp_Click(object? _p0, RoutedEventArgs e)
        {
            await new winHelp(Title!, @"• Use nullable versions of the following structs: The converter uses structs for a few Java class conversions. By default, the converter uses the non-nullable version of structs since this is more common in C#. However, if you want the converter to use the nullable versions of these structs to better replicate the original Java behavior (since the original Java type was a class, which allows null), then select these options.

• Use StringComparison.Ordinal for EndsWith, StartsWith, IndexOf, and LastIndexOf: By default, the converter adds StringComparison.Ordinal to conversions of endsWith, startsWith, indexOf, and lastIndexOf since this will replicate the Java behavior exactly, but you have the option of omitting this argument.

• Convert HashMap & Hashtable 'get' to the strict equivalent to handle missing key: By default, the converter translates HashMap & Hashtable get to .NET Dictionary indexing, but .NET Dictionary indexing throws an exception when the key is not found. Select this option to convert get to a helper extension method which reproduces the original Java get behavior exactly.").ShowDialog(this);
        }
    }
}
