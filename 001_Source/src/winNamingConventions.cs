/*
 * Builds a naming-conventions dialog entirely in code and writes the chosen settings back only
 * when OK is pressed. Each AddStyle call adds a labelled combo box holding every NamingStyle value
 * and records it together with the setter for its option. The check boxes take their starting
 * values when the window is constructed. cmdOK_Click applies every recorded setter and the three
 * check boxes, then sets DialogResult to OK. Closing any other way leaves the options untouched
 * and the result Cancel.
 */
using System;
using System.Collections.Generic;
using Avalonia.Controls;
using Avalonia.Layout;
using OptionDeclarations;

namespace Dorbevo
{
    // The naming convention options of the library: the naming style of each kind of name (IdiomaticNaming), the leading
    // underscores of private fields and class constants, and whether the conventions apply to external methods (CSHOptions).
    internal sealed class winNamingConventions : Window, IDialogResultWindow
    {
        /// <summary>
        /// Pairs each combo box with the lambda that stores its choice; AddStyle fills it during
        /// the constructor.
        /// </summary>
        private readonly List<(ComboBox box, Action<NamingStyle> save)> _styles = new();
        private readonly CheckBox chkUnderscoreFields = new() { Content = "Use a leading underscore for private fields", IsChecked = IdiomaticNaming.UseLeadingUnderscoreForPrivateFields };
        private readonly CheckBox chkUnderscoreConstants = new() { Content = "Use a leading underscore for private class constants", IsChecked = IdiomaticNaming.UseLeadingUnderscoreForPrivateClassConstants };
        private readonly CheckBox chkExternalMethods = new() { Content = "Apply naming conventions to external methods", IsChecked = CSHOptions.ApplyNamingConventionsToExternalMethods };

        public DialogResult DialogResult { get; private set; } = DialogResult.Cancel;
        /// <summary>
        /// _g2693 returns the same value as DialogResult.
        /// </summary>
        public DialogResult _g2693 => DialogResult;

        public winNamingConventions(int tabIndex)
        {
            Title = "Naming Conventions";
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            var styles = new StackPanel { Margin = new(10), Spacing = 6 };
            AddStyle(styles, "Namespaces", IdiomaticNaming.NamespaceNaming, style => IdiomaticNaming.NamespaceNaming = style);
            AddStyle(styles, "Types", IdiomaticNaming.TypeNaming, style => IdiomaticNaming.TypeNaming = style);
            AddStyle(styles, "Methods", IdiomaticNaming.MethodNaming, style => IdiomaticNaming.MethodNaming = style);
            AddStyle(styles, "Properties", IdiomaticNaming.PropertyNaming, style => IdiomaticNaming.PropertyNaming = style);
            AddStyle(styles, "Fields", IdiomaticNaming.FieldNaming, style => IdiomaticNaming.FieldNaming = style);
            AddStyle(styles, "Local variables", IdiomaticNaming.LocalNaming, style => IdiomaticNaming.LocalNaming = style);
            AddStyle(styles, "Class constants", IdiomaticNaming.ClassConstantNaming, style => IdiomaticNaming.ClassConstantNaming = style);
            AddStyle(styles, "Local constants", IdiomaticNaming.LocalConstantNaming, style => IdiomaticNaming.LocalConstantNaming = style);
            AddStyle(styles, "Enum values", IdiomaticNaming.EnumValueNaming, style => IdiomaticNaming.EnumValueNaming = style);

            var tabs = new TabControl();
            tabs.Items.Add(new TabItem { Header = "Naming Styles", Content = styles });
            tabs.Items.Add(new TabItem { Header = "Other", Content = new StackPanel { Margin = new(10), Spacing = 6, Children = { chkUnderscoreFields, chkUnderscoreConstants, chkExternalMethods } } });
            // A negative tabIndex opens the first tab; 0 is Naming Styles and 1 is Other.
            tabs.SelectedIndex = Math.Max(tabIndex, 0);

            // cmdOK_Click and Close are handed to the layout helper as the two button actions,
            // along with the explanatory text.
            Content = OptionDialogLayout.WithButtons(tabs, cmdOK_Click, Close, "Choose the naming style the converted code uses for each kind of name ('None' keeps the original names), the leading underscores of private names, and whether the conventions apply to calls of external methods.", this);
        }

        private void AddStyle(StackPanel panel, string kind, NamingStyle current, Action<NamingStyle> save)
        {
            // ItemsSource is set before SelectedItem in the initializer, so the current style is
            // already one of the items when it is selected.
            var box = new ComboBox { Width = 160, ItemsSource = Enum.GetValues<NamingStyle>(), SelectedItem = current };
            panel.Children.Add(new DockPanel { Children = { new Label { Content = kind, Width = 130 }, box } });
            _styles.Add((box, save));
        }

        private void cmdOK_Click()
        {
            // Each box starts with a selection, and SelectedItem is cast back to NamingStyle for
            // its setter.
            foreach (var (box, save) in _styles)
                save((NamingStyle)box.SelectedItem!);
            IdiomaticNaming.UseLeadingUnderscoreForPrivateFields = chkUnderscoreFields.IsChecked == true;
            IdiomaticNaming.UseLeadingUnderscoreForPrivateClassConstants = chkUnderscoreConstants.IsChecked == true;
            CSHOptions.ApplyNamingConventionsToExternalMethods = chkExternalMethods.IsChecked == true;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
