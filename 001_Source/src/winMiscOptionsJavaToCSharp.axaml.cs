/*
 * An Avalonia dialog that shows and edits the converter's miscellaneous settings, which live in
 * the shared Options groups (MiscellaneousOptions, OtherOptions, StringOptions and JavaOptions).
 * The constructor copies the current setting values into the named controls. cmdOK_Click checks
 * the conflict renaming tag, writes the controls back into Options, sets DialogResult to OK and
 * closes. Cancel closes without copying anything, so DialogResult keeps its initial Cancel. The
 * methods-to-properties checkbox controls whether its two dependent checkboxes are enabled,
 * through EnableMethodsToPropertiesFields, which runs at load and on each change. Help shows a
 * fixed text in a winHelp dialog.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using System;

namespace Dorbevo
{
    partial class winMiscOptions : Window, IDialogResultWindow
    {
        /// <summary>
        /// Starts as Cancel, so any way of closing the window other than a successful OK reports
        /// Cancel to the caller. The global:: prefix is needed because inside this class the bare
        /// name DialogResult would resolve to this property rather than to the type.
        /// </summary>
        public DialogResult DialogResult { get; private set; } = global::DialogResult.Cancel;

        public winMiscOptions()
        {
            // Must run first, because the named controls used below are created here.
            InitializeComponent();

            // In the designer preview, stop once the controls exist, so no Options values are
            // read.
            if (Avalonia.Controls.Design.IsDesignMode)
                return;

            Title = "Miscellaneous Options";

            // This box must be set before EnableMethodsToPropertiesFields runs, because that
            // method reads its IsChecked value to decide the enabled state.
            this.chkConvertMethodsToProperties.IsChecked = Options.MiscellaneousOptions.ConvertToProperties;

            EnableMethodsToPropertiesFields();
            // The two dependent boxes load the saved values only when conversion is on. Otherwise
            // they keep the state the markup gives them and stay disabled.
            if (Options.MiscellaneousOptions.ConvertToProperties)
            {
                this.chkIncludeMethodsStartingWithIs.IsChecked = Options.MiscellaneousOptions.IncludeMethodsStartingWithIs;
                this.chkConvertMethodsToAutoProperties.IsChecked = Options.MiscellaneousOptions.ConvertToAutomaticProperties;
            }

            txtConflictRenamingTag.Text = Options.OtherOptions.ConflictRenamingTag;
            // Puts the caret at the start of the loaded tag instead of wherever the assignment
            // left it.
            txtConflictRenamingTag.SelectionStart = 0;
            // Exactly one of the two radio buttons is checked. True selects suffix, and false
            // selects prefix.
            if (Options.OtherOptions.ConflictRenamingOnSuffix == true)
            { this.optConflictRenamingSuffix.IsChecked = true; }
            else
            { this.optConflictRenamingPrefix.IsChecked = true; }

            // Any string option other than VerbatimStrings selects the raw-string-literal button,
            // so the pair always shows one choice.
            if (Options.StringOptions.StringConversionOption == Dorbevo.StringLiteralOption.VerbatimStrings)
            { this.optVerbatimStrings.IsChecked = true; }
            else
            { this.optRawStringLiterals.IsChecked = true; }

            this.chkConvertComplexEnumsToClasses.IsChecked = Options.MiscellaneousOptions.ConvertComplexEnumsToClasses;
            this.chkUseNullableEnumsForInstancesNotConvertedToClasses.IsChecked = Options.MiscellaneousOptions.UseNullableTypesForInstancesOfEnumsNotConvertedToClasses;
            this.chkCopyNonCodeFiles.IsChecked = Options.OtherOptions.CopyNonCodeFilesInFolderConversions;
            this.chkPromoteTypesToPublic.IsChecked = Options.MiscellaneousOptions.PromoteTypesToPublic;

            this.chkPromoteNonPrivateInstanceMethodsToPublic.IsChecked = Options.MiscellaneousOptions.PromoteNonPrivateInstanceMethodsToPublic;
            this.chkPromoteNestedClassPrivateMembersToInternal.IsChecked = Options.MiscellaneousOptions.PromoteNestedClassPrivateMembersToInternal;
            this.chkFunctionalInterfacesToDelegates.IsChecked = Options.MiscellaneousOptions.FunctionalInterfacesToDelegates;
            this.chkAddUsingStatementsToMinimizeNamespaceReferences.IsChecked = Options.MiscellaneousOptions.AddUsingStatementsToMinimizeNamespaceReferences;
            this.chkConvertGenericTypeArgsToPrimitiveTypes.IsChecked = Options.JavaOptions.ConvertGenericTypeArgumentsForJavaWrapperTypesToPrimitiveTypes;
            this.chkStringsWithEscapedCharsToVerbatimStrings.IsChecked = Options.MiscellaneousOptions.ConvertStringsWithEscapedCharsToVerbatimStrings;
            this.chkAssumeImportJavaUtilForSnippetConversions.IsChecked = Options.JavaOptions.AssumeImportJavaUtilSnippetConversions;
            this.chkAssumeImportJavaUtilConcurrentForSnippetConversions.IsChecked = Options.JavaOptions.AssumeImportJavaUtilConcurrentSnippetConversions;
            this.chkAssumeImportJavaUtilFunctionForSnippetConversions.IsChecked = Options.JavaOptions.AssumeImportJavaUtilFunctionSnippetConversions;
            this.chkAssumeImportJavaUtilStreamForSnippetConversions.IsChecked = Options.JavaOptions.AssumeImportJavaUtilStreamSnippetConversions;

            this.chkPlaceExistingUsingStatementsAtTop.IsChecked = Options.MiscellaneousOptions.PlaceExistingUsingStatementsAtTop;

            this.chkUseTargetTypedNew.IsChecked = Options.StringOptions.UseTargetTypedNew;
            this.chkUnsignedShift.IsChecked = Options.MiscellaneousOptions.UseCSharp11UnsignedShiftOperator;
            this.chkKeepConsoleOpenForCommandLineConversions.IsChecked = Options.OtherOptions.KeepConsoleOpenForCommandLineConversions;

            // The text fields show the stored text unchanged. Trimming happens only when saving.
            txtDefaultNamespaceIfPackageMissing.Text = Options.MiscellaneousOptions.DefaultNamespaceIfPackageMissing;

            txtIgnoreImports.Text = Options.JavaOptions.IgnoreImports;
        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is written back and DialogResult stays Cancel, so the caller sees the dialog
            // as dismissed.
            Close();
        }

        /// <summary>
        /// The handler is async void because it is an event handler that must await the error box.
        /// Every IsChecked.Value read here assumes the checkbox holds true or false; a null
        /// (indeterminate) state would throw.
        /// </summary>
        private async void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            Options.MiscellaneousOptions.ConvertToProperties = this.chkConvertMethodsToProperties.IsChecked.Value;
            Options.MiscellaneousOptions.IncludeMethodsStartingWithIs = this.chkIncludeMethodsStartingWithIs.IsChecked.Value;
            Options.MiscellaneousOptions.ConvertToAutomaticProperties = this.chkConvertMethodsToAutoProperties.IsChecked.Value;

            // The tag is validated in its trimmed form, which is the same form that gets stored.
            // For example, "  _x " is checked and saved as "_x". On failure the handler shows the
            // error, moves focus to the tag box and returns. The dialog then stays open with
            // DialogResult still Cancel, and the settings that follow remain unsaved.
            if (!Options.OtherOptions.IsValidRenamingTag(txtConflictRenamingTag.Text.Trim()))
            {
                await ErrorBox.Show(this, "Enter a conflict renaming tag.");
                txtConflictRenamingTag.Focus();
                return;
            }

            Options.OtherOptions.ConflictRenamingTag = txtConflictRenamingTag.Text.Trim();
            // Prefix placement is implied when the suffix button is not checked, because the two
            // radio buttons are exclusive.
            Options.OtherOptions.ConflictRenamingOnSuffix = this.optConflictRenamingSuffix.IsChecked.Value;

            // These mirror the two radio buttons: verbatim when that button is checked, otherwise
            // C# 11 raw strings.
            if (this.optVerbatimStrings.IsChecked.Value)
            { Options.StringOptions.StringConversionOption = Dorbevo.StringLiteralOption.VerbatimStrings; }
            else
            { Options.StringOptions.StringConversionOption = Dorbevo.StringLiteralOption.CSharp11RawStrings; }

            Options.MiscellaneousOptions.ConvertComplexEnumsToClasses = this.chkConvertComplexEnumsToClasses.IsChecked.Value;
            Options.MiscellaneousOptions.UseNullableTypesForInstancesOfEnumsNotConvertedToClasses = this.chkUseNullableEnumsForInstancesNotConvertedToClasses.IsChecked.Value;
            Options.OtherOptions.CopyNonCodeFilesInFolderConversions = this.chkCopyNonCodeFiles.IsChecked.Value;
            Options.MiscellaneousOptions.PromoteTypesToPublic = this.chkPromoteTypesToPublic.IsChecked.Value;
            Options.MiscellaneousOptions.PromoteNonPrivateInstanceMethodsToPublic = this.chkPromoteNonPrivateInstanceMethodsToPublic.IsChecked.Value;
            Options.MiscellaneousOptions.PromoteNestedClassPrivateMembersToInternal = this.chkPromoteNestedClassPrivateMembersToInternal.IsChecked.Value;
            Options.MiscellaneousOptions.FunctionalInterfacesToDelegates = this.chkFunctionalInterfacesToDelegates.IsChecked.Value;
            Options.MiscellaneousOptions.AddUsingStatementsToMinimizeNamespaceReferences = this.chkAddUsingStatementsToMinimizeNamespaceReferences.IsChecked.Value;
            Options.JavaOptions.ConvertGenericTypeArgumentsForJavaWrapperTypesToPrimitiveTypes = this.chkConvertGenericTypeArgsToPrimitiveTypes.IsChecked.Value;
            Options.MiscellaneousOptions.ConvertStringsWithEscapedCharsToVerbatimStrings = this.chkStringsWithEscapedCharsToVerbatimStrings.IsChecked.Value;
            Options.JavaOptions.AssumeImportJavaUtilSnippetConversions = this.chkAssumeImportJavaUtilForSnippetConversions.IsChecked.Value;
            Options.JavaOptions.AssumeImportJavaUtilConcurrentSnippetConversions = this.chkAssumeImportJavaUtilConcurrentForSnippetConversions.IsChecked.Value;
            Options.JavaOptions.AssumeImportJavaUtilFunctionSnippetConversions = this.chkAssumeImportJavaUtilFunctionForSnippetConversions.IsChecked.Value;
            Options.JavaOptions.AssumeImportJavaUtilStreamSnippetConversions = this.chkAssumeImportJavaUtilStreamForSnippetConversions.IsChecked.Value;

            Options.MiscellaneousOptions.PlaceExistingUsingStatementsAtTop = this.chkPlaceExistingUsingStatementsAtTop.IsChecked.Value;

            Options.StringOptions.UseTargetTypedNew = this.chkUseTargetTypedNew.IsChecked.Value;
            Options.MiscellaneousOptions.UseCSharp11UnsignedShiftOperator = this.chkUnsignedShift.IsChecked.Value;
            Options.OtherOptions.KeepConsoleOpenForCommandLineConversions = this.chkKeepConsoleOpenForCommandLineConversions.IsChecked.Value;

            // The text is trimmed with no further check, so an empty or all-blank entry is stored
            // as an empty string.
            Options.MiscellaneousOptions.DefaultNamespaceIfPackageMissing = txtDefaultNamespaceIfPackageMissing.Text.Trim();

            // Stored trimmed in the same way, as one string exactly as the user typed it apart
            // from the outer whitespace.
            Options.JavaOptions.IgnoreImports = txtIgnoreImports.Text.Trim();

            // This is set before Close, so a caller that reads DialogResult after the modal window
            // returns sees OK. It is the only place OK is assigned.
            this.DialogResult = global::DialogResult.OK;

            Close();
        }

        /// <summary>
        /// Runs when the master checkbox changes. It refreshes the enabled state first, then resets
        /// the two dependent values.
        /// </summary>
        private void chkConvertMethodsToProperties_CheckedChanged(object sender, RoutedEventArgs e)
        {
            EnableMethodsToPropertiesFields();

            // The 'is' box follows the master box, checked when conversion is turned on and
            // cleared when it is turned off. The auto-property box is always cleared, so it has to
            // be chosen again after each toggle. Example: checking the master box leaves 'is'
            // checked and enabled, and auto-properties unchecked but enabled.
            this.chkIncludeMethodsStartingWithIs.IsChecked = this.chkConvertMethodsToProperties.IsChecked.Value;
            this.chkConvertMethodsToAutoProperties.IsChecked = false;
        }

        /// <summary>
        /// Both dependent checkboxes are enabled only while the master box is checked. Disabling
        /// them does not change their checked values.
        /// </summary>
        private void EnableMethodsToPropertiesFields()
        {
            bool ConvertMethodsToProperties = this.chkConvertMethodsToProperties.IsChecked.Value;
            this.chkIncludeMethodsStartingWithIs.IsEnabled = ConvertMethodsToProperties;
            this.chkConvertMethodsToAutoProperties.IsEnabled = ConvertMethodsToProperties;
        }

        /// <summary>
        /// Builds the help text and shows it modally, owned by this dialog. The handler is async
        /// void so it can await the help window.
        /// </summary>
        public async void cmdHelp_Click(object? sender, RoutedEventArgs e)
        {
            // One string built by concatenation. Each entry begins with a bullet, the three
            // sub-entries are indented with two tabs, and entries are separated by blank lines
            // made with "\n\n".
            var strHelp =
                "•Accessor & Mutator Conversion:\n\n" +
                "\t\t◦ Convert to properties if lower camel case & starting with get/set: Java parameterless methods starting with 'get' or 'is' and single - parameter methods starting with 'set' will be converted to C# properties if the original method name followed the common Java lower camel case naming convention.\n\n" +
                "\t\t◦ Include methods starting with 'is': By default, the converter converts methods starting with 'is' to properies.\n\n" +
                "\t\t◦ Convert to automatic properties if possible: If selected, then automatic properties are used provided that the 'get' method is a single line which returns a private backing field, and the 'set' method is a single line which sets the same backing field.\n\n" +

                "• Renaming tag for code element conflicts: Java to C# Converter must occasionally rename class members to avoid conflicts. You can choose your own renaming tag and whether to place it at the beginning or end of the original name.\n\n" +

                "• Conversion of Java text blocks: By default, the converter converts Java text blocks to C# verbatim strings, but you can choose to convert to the newer C#11 raw string literals.\n\n" +

                "• Convert complex enums to classes: By default, Java to C# Converter converts enums containing fields or methods to classes containing an inner enum and methods to reproduce the behavior of Java enums.\n\n" +

                "• Use nullable enums for instances of enums not converted to classes: If you choose this option, variables, parameters, and methods of enum types are converted to C# nullable types, unless the enum was converted to a class.\n\n" +

                "• Copy non-code files in folder conversions: By default, the converter does not copy non-code files in folder conversions. If you select this option, all non-code files are copied to the target folder.\n\n" +

                "• Promote types to public access: If you choose this option, all types in the converted code will be marked public. This is to compensate for Java's failure to enforce coherent type visibility (e.g., allowing a public method to have a non-public return type or allowing a public class to inherit from a non-public class).\n\n" +

                "• Promote non-private instance methods to public access: If you choose this option, all non-private instance methods in the converted code will be marked public. This is to compensate for Java allowing base methods to have lower visibility than overriding methods.\n\n" +

                "• Promote nested class private members to internal access: By default, Java to C# Converter promotes nested class private members to internal, since Java nested class private members are visible to the outer class, while C# private members are not visible to the outer class.\n\n" +

                "• Convert Java functional interfaces to C# delegates: By default, Java to C# Converter converts functional interfaces to C# delegates if the functional interface has no default, static, or Object overriding methods.\n\n" +

                "• Add 'using' statements to minimize namespace references: By default, Java to C# Converter converts fully qualified type names in Java to fully qualified type names in C#, but this option reduces namespace references by adding additional using statements.\n\n" +

                "• Convert generic type arguments of Java 'wrapper' types (e.g., Integer) to primitive types: By default, the converter changes generic type arguments to primitive types, if possible (e.g., ArrayList<Boolean> to List<bool>), but you can unselect this option to convert to System.Nullable (e.g., ArrayList<Boolean> to List<bool?>). Although the System.Nullable type is closer to the original Java wrapper type, the converter uses the primitive type by default since this is usually intended in the original Java code, but not allowed in Java (Java generic type arguments cannot be primitive types).\n\n" +

                "• Convert strings with escaped characters to verbatim strings: By default, Java to C# Converter maintains use of the escape character for strings containing escaped double quotes or backslashes, but this option changes these to verbatim strings.\n\n" +

                "• Assume 'import java.util.*' for snippet conversions: By default, the converter assumes that the original Java code has an 'import java.util.*' statement for code snippet conversions, unless you uncheck this option.\n\n" +

                "• Assume 'import java.util.concurrent*' for snippet conversions: By default, the converter assumes that the original Java code has an 'import java.util.concurrent.*' statement for code snippet conversions, unless you uncheck this option.\n\n" +

                "• Assume 'import java.util.function.*' for snippet conversions: By default, the converter assumes that the original Java code has an 'import java.util.function.*' statement for code snippet conversions, unless you uncheck this option.\n\n" +

                "• Assume 'import java.util.stream.*' for snippet conversions: By default, the converter assumes that the original Java code has an 'import java.util.stream.*' statement for code snippet conversions, unless you uncheck this option.\n\n" +

                "• Place 'using' statements converted from existing 'import' statements at the top of files By default, the converter leaves using statements converted from Java import statements in their original location, but this option forces all using statements to the top of each file.\n\n" +

                "• Use target-typed new in field and local variable declarations: If you choose this option, the converter will convert local variable and field declarations to use 'target-typed new' syntax (e.g., Foo<Bar> fooBar = new Foo<Bar>() becomes Foo<Bar> fooBar = new()).\n\n" +

                "• Convert Java unsigned shift operator to C#11 unsigned shift operator: If you choose this option, the converter will convert the Java unsigned shift operator to the new C#11 unsigned shift operator.\n\n" +

                "• Default namespace if package statement is missing If you specify a default namespace, then it will be added to files which are missing the package statement.\n\n" +

                "• Omit conversion of 'import' statements starting with: By default, the converter omits the conversion of 'import' statements for package names beginning with 'java' and 'javax', but you can add to these or remove them.";

            // The help window reuses this dialog's title and is awaited, so control returns here
            // only after the help window closes.
            await new winHelp(this.Title, strHelp).ShowDialog(this);
        }
    }
}
