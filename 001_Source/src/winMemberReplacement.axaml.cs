/*
 * Runs a modal dialog that creates or edits one MemberReplacement, which maps an original member
 * (instance or static method, field or constructor, with an argument count) to a replacement
 * member. The constructor fills the controls from an existing mapping or sets defaults, and then
 * runs the two "perspective" methods and EnableArgumentBecomingInstanceObjectField so that only
 * fitting controls are enabled. Radio-button handlers rerun the same refresh whenever a selection
 * changes. cmdOK_Click checks the inputs in a fixed order, stopping at the first problem, and only
 * on success stores the result and sets DialogResult to OK.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using System;
using System.Collections.Generic;

/*
This class creates a modal dialog used to replace or ignore a .NET Framework
member that is not automatically supported in the .NET Framework.
*/
namespace Dorbevo
{
	internal partial class winMemberReplacement : Window
	{
        /// <summary>
        /// True when creating a mapping rather than editing one; read again by
        /// ModifyReplacementMemberPerspective, which only ever enables the original-constructor
        /// option in this mode.
        /// </summary>
        private readonly bool _newMode;
        /// <summary>
        /// _editedMemberName holds the name being edited so that OK can skip the duplicate check
        /// when that name is unchanged; it stays empty in new mode.
        /// </summary>
        private readonly string _editedMemberName = "", _selectedClass = "";
		/// <summary>
		/// Stays null until OK passes every check, so a cancelled dialog exposes no mapping.
		/// </summary>
		private MemberReplacement _newMemberReplacement = null;
		/// <summary>
		/// The caller's mappings, searched together with _selectedClass by the duplicate check;
		/// this dialog does not add the new mapping to it.
		/// </summary>
		private readonly Dictionary<string, List<MemberReplacement>> _clonedMemberReplacements;

		/// <summary>
		/// Starts as Cancel, so closing by any path other than a successful OK reports Cancel.
		/// </summary>
		public DialogResult DialogResult { get; private set; } = DialogResult.Cancel;

		public winMemberReplacement()
		{
			this.InitializeComponent();
        }

		public winMemberReplacement(bool newMode, MemberReplacement memberReplacement, string selectedClass, Dictionary<string, List<MemberReplacement>> clonedMemberReplacements)
            : this()
		{
            _newMode = newMode;

			_clonedMemberReplacements = clonedMemberReplacements;

            // The original options are labelled "field" only, while the replacement options say
            // "field/property".
            this.optOriginalInstancePropertyOrField.Content = "Instance field";
            this.optOriginalStaticPropertyOrField.Content = "Static field";
            this.optReplacementInstancePropertyOrField.Content = "Instance field/property";
            this.optReplacementStaticPropertyOrField.Content = "Static field/property";

            _selectedClass = selectedClass;
            // Tooltip text describing the token syntax of the new argument ordering; for example
            // "a1, a3, a2, instance" passes original arguments 1, 3 and 2, then the original
            // instance object.
            string ordering = "1. Use a comma-delimited list.";
            ordering += "\r\n2. Use 'a' for original arguments + the original 1-based position.";
            ordering += "\r\n3. For the original instance, use 'instance'.";
            ordering += "\r\n4. All other tokens are included as literals.";
            ordering += "\r\ne.g., a1, a3, a2, instance";
            ToolTip.SetTip(this.txtNewArgumentOrdering, ordering);

            // The refresh runs once before and once after the instance-method defaults are
            // checked, so the second pass leaves the controls matching those defaults.
            if (newMode)
			{
                ModifyOriginalMemberPerspective();
                ModifyReplacementMemberPerspective();
                EnableArgumentBecomingInstanceObjectField();

                this.optOriginalInstanceMethod.IsChecked = this.optReplacementInstanceMethod.IsChecked = true;
                ModifyOriginalMemberPerspective();
                ModifyReplacementMemberPerspective();
                EnableArgumentBecomingInstanceObjectField();
            }
			else
			{
                // Remembered for the duplicate check; the name box is also disabled, so the name
                // normally cannot change while editing.
                _editedMemberName = memberReplacement._originalMemberName;

                this.txtOriginalMemberName.IsEnabled = false;
				this.txtOriginalMemberName.Text = memberReplacement._originalMemberName;
				// Each option is derived from the stored flags; the static field option also
				// excludes the constructor case, so a constructor mapping checks only the
				// constructor option.
				this.optOriginalInstanceMethod.IsChecked = memberReplacement.OriginalInstanceMember && memberReplacement._originalMethod;
				this.optOriginalInstancePropertyOrField.IsChecked = memberReplacement.OriginalInstanceMember && !memberReplacement._originalMethod;
				this.optOriginalStaticMethod.IsChecked = !memberReplacement.OriginalInstanceMember && memberReplacement._originalMethod;
				this.optOriginalStaticPropertyOrField.IsChecked = !memberReplacement.OriginalInstanceMember && !memberReplacement._originalMethod && !memberReplacement._originalConstructor;
				this.optOriginalConstructor.IsChecked = memberReplacement._originalConstructor;
				this.numNumberArgs.Value = memberReplacement.ExpectedArgs;

                this.chkIncludeCommentedOutMemberCall.IsChecked = memberReplacement._commentOutOriginalMemberCall;

				// Both branches restore the replacement kind and argument ordering; only the
				// instance branch restores the argument position and only the static branch
				// restores the class name.
				if (memberReplacement.ReplacementInstanceMember)
				{
					this.txtReplacementMemberName.Text = memberReplacement.ReplacementMemberName;
					this.optReplacementInstanceMethod.IsChecked = memberReplacement.ReplacementInstanceMember && memberReplacement._replacementMethod;
					this.optReplacementInstancePropertyOrField.IsChecked = memberReplacement.ReplacementInstanceMember && !memberReplacement._replacementMethod;
					this.optReplacementStaticMethod.IsChecked = !memberReplacement.ReplacementInstanceMember && memberReplacement._replacementMethod;
					this.optReplacementStaticPropertyOrField.IsChecked = !memberReplacement.ReplacementInstanceMember && !memberReplacement._replacementMethod && !memberReplacement._replacementIsConstructor;
					this.optReplacementConstructor.IsChecked = memberReplacement._replacementIsConstructor;
                    this.txtNewArgumentOrdering.Text = memberReplacement._newArgumentOrdering;

                    this.numArgBecomingInstance.Value = memberReplacement.ArgBecomingInstanceObject;
				}
				else // Replacement member is static
				{
					this.txtNewStaticMemberClass.Text = memberReplacement.NewStaticMemberClass;
					this.txtReplacementMemberName.Text = memberReplacement.ReplacementMemberName;
					this.optReplacementInstanceMethod.IsChecked = memberReplacement.ReplacementInstanceMember && memberReplacement._replacementMethod;
					this.optReplacementInstancePropertyOrField.IsChecked = memberReplacement.ReplacementInstanceMember && !memberReplacement._replacementMethod;
					this.optReplacementStaticMethod.IsChecked = !memberReplacement.ReplacementInstanceMember && memberReplacement._replacementMethod;
					this.optReplacementStaticPropertyOrField.IsChecked = !memberReplacement.ReplacementInstanceMember && !memberReplacement._replacementMethod && !memberReplacement._replacementIsConstructor;
					this.optReplacementConstructor.IsChecked = memberReplacement._replacementIsConstructor;
                    this.txtNewArgumentOrdering.Text = memberReplacement._newArgumentOrdering;
                }

                // The refresh must follow the restored selections because it reads them to decide
                // which controls are enabled.
                ModifyOriginalMemberPerspective();
                ModifyReplacementMemberPerspective();
                EnableArgumentBecomingInstanceObjectField();

                // While editing, a constructor mapping keeps its constructor/non-constructor kind:
                // for a constructor every other original option and every replacement option
                // except static method are disabled, otherwise the original constructor option is
                // disabled.
                if (this.optOriginalConstructor.IsChecked.Value)
                {
                    this.optOriginalInstanceMethod.IsEnabled = false;
                    this.optOriginalInstancePropertyOrField.IsEnabled = false;
                    this.optOriginalStaticMethod.IsEnabled = false;
                    this.optOriginalStaticPropertyOrField.IsEnabled = false;
                    this.optReplacementConstructor.IsEnabled = false;
                    this.optReplacementInstanceMethod.IsEnabled = false;
                    this.optReplacementInstancePropertyOrField.IsEnabled = false;
                    this.optReplacementStaticPropertyOrField.IsEnabled = false;
                }
                else
                    this.optOriginalConstructor.IsEnabled = false;
            }
        }

		public MemberReplacement NewMemberReplacement
		{
			get
			{
				return _newMemberReplacement;
			}
		}

		private void cmdCancel_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Validation order: original name, duplicate, replacement name, the 'instance' token,
		/// instance/static compatibility, then the static class name; each failure shows a message,
		/// focuses the offending control and returns without closing.
		/// </summary>
		private async void cmdOK_Click(object sender, RoutedEventArgs e)
		{
			string originalMemberName = this.txtOriginalMemberName.Text.Trim();
			bool originalInstance = this.optOriginalInstanceMethod.IsChecked.Value || this.optOriginalInstancePropertyOrField.IsChecked.Value;
			bool originalMethod = this.optOriginalInstanceMethod.IsChecked.Value || this.optOriginalStaticMethod.IsChecked.Value;
			bool originalIsConstructor = this.optOriginalConstructor.IsChecked.Value;
			// An empty number box converts to 0 here; numArgBecomingInstance is converted the same
			// way below.
			int expectedArgs = Convert.ToInt32(this.numNumberArgs.Value);
			string replacementMember = this.txtReplacementMemberName.Text.Trim();
			bool replacementInstance = this.optReplacementInstanceMethod.IsChecked.Value || this.optReplacementInstancePropertyOrField.IsChecked.Value;
			bool replacementIsConstructor = this.optReplacementConstructor.IsChecked.Value;

			// A constructor has no member name, so an empty name is accepted only then.
			if (originalMemberName.Length == 0 && !originalIsConstructor)
			{
				await MessageBoxes.ShowAsync(this, "Enter the name of the original member to replace.");
				this.txtOriginalMemberName.Focus();
				return;
			}

			// Is it a duplicate?
			if (_newMode || originalMemberName != _editedMemberName)
			{
				if (Converter.MemberMappingWasAlreadyUsed(_clonedMemberReplacements, _selectedClass, originalMemberName, originalInstance,  originalMethod, originalIsConstructor, expectedArgs))
				{
					if (originalIsConstructor)
						await MessageBoxes.ShowAsync(this, "A replacement for this constructor already exists.");
					else
						await MessageBoxes.ShowAsync(this, "A replacement for " + originalMemberName + " already exists.");

					this.txtOriginalMemberName.Focus();
					return;
				}
            }

            if (replacementMember.Length == 0 && !replacementIsConstructor)
			{
				await MessageBoxes.ShowAsync(this, "Enter the name of the member replacing the original member.");
				this.txtReplacementMemberName.Focus();
				return;
			}

            // An ordering that contains 'instance' is allowed only when the original is an
            // instance member and the replacement is static or a constructor, because an instance
            // replacement already has its own qualifier.
            if (SourceCode.IndexOf(this.txtNewArgumentOrdering.Text, "instance", 0, true) > -1)
            {
                if (!originalInstance)
                {
                    await MessageBoxes.ShowAsync(this, "You've entered 'instance' in the new argument list, but the original member is static.");
                    this.txtNewArgumentOrdering.Focus();
                    return;
                }
                else if (replacementInstance)
                {
                    await MessageBoxes.ShowAsync(this, "You've entered 'instance' in the new argument list, but the replacement method is an instance method.");
                    this.txtNewArgumentOrdering.Focus();
                    return;
                }
            }
            else if (originalInstance && !replacementInstance)
            {
                if (this.optReplacementStaticMethod.IsChecked.Value)
                {
                    if (!await MessageBoxes.ShowAsync(this, "You are converting an instance member reference to a static method reference, but not using the instance qualifier - are you sure?", true))
                        return;
                }
                else if (replacementIsConstructor)
                {
                    if (!await MessageBoxes.ShowAsync(this, "You are converting an instance member reference to a constructor reference, but not using the instance qualifier - are you sure?", true))
                        return;
                }
            }

            // An instance replacement needs an object to call it on: a static method original
            // gives up one of its arguments for this, so at least one argument is needed and the
            // chosen position must be within the count (for example, with 2 arguments, position 3
            // is rejected).
            if (replacementInstance)
            {
                if (this.optOriginalStaticMethod.IsChecked.Value)
                {
                    if (expectedArgs == 0)
                    {
                        await MessageBoxes.ShowAsync(this, "The number of arguments must be greater than zero to convert from a static method to an instance member (one argument is used to qualify the member).");
                        this.numNumberArgs.Focus();
                        return;
                    }
                    else if (Convert.ToInt32(this.numArgBecomingInstance.Value) > expectedArgs)
                    {
                        await MessageBoxes.ShowAsync(this, "The position of the argument becoming the instance variable must be less than or equal to the number of expected arguments.");
                        this.numArgBecomingInstance.Focus();
                        return;
                    }
                }
                else if (!originalMethod && !originalInstance)
                {
                    if (Program.IsJavaToCSharp)
                        await MessageBoxes.ShowAsync(this, "A static field cannot be converted to an instance member (there is nothing that can be used as the new instance object).");
                    else
                        await MessageBoxes.ShowAsync(this, "A static field or property cannot be converted to an instance member (there is nothing that can be used as the new instance object).");

                    return;
                }
            }
            else if (string.IsNullOrWhiteSpace(this.txtNewStaticMemberClass.Text))
            {
                if (replacementIsConstructor)
                    await MessageBoxes.ShowAsync(this, "Enter the name of the class containing the constructor.");
                else
                    await MessageBoxes.ShowAsync(this, "Enter the name of the class containing the static member " + replacementMember + ".");

                this.txtNewStaticMemberClass.Focus();
                return;
            }

            // The mapping is built by reading the controls again instead of reusing the locals
            // above; the argument position is passed even when its box is disabled.
            _newMemberReplacement = new MemberReplacement(this.txtOriginalMemberName.Text.Trim(), this.optOriginalInstanceMethod.IsChecked.Value || this.optOriginalInstancePropertyOrField.IsChecked.Value,
				this.optOriginalInstanceMethod.IsChecked.Value || this.optOriginalStaticMethod.IsChecked.Value, this.optOriginalConstructor.IsChecked.Value, Convert.ToInt32(this.numNumberArgs.Value), this.txtReplacementMemberName.Text.Trim(),
				this.optReplacementInstanceMethod.IsChecked.Value || this.optReplacementInstancePropertyOrField.IsChecked.Value, this.optReplacementInstanceMethod.IsChecked.Value || this.optReplacementStaticMethod.IsChecked.Value, this.optReplacementConstructor.IsChecked.Value,
				this.txtNewStaticMemberClass.Text.Trim(), Convert.ToInt32(this.numArgBecomingInstance.Value), this.chkIncludeCommentedOutMemberCall.IsChecked.Value, this.txtNewArgumentOrdering.Text.Trim());

			DialogResult = DialogResult.OK;
			Close();
		}

        /// <summary>
        /// Refreshes the controls that depend on the original member kind: the argument count
        /// applies only to methods and constructors, and a constructor has no name to enter.
        /// </summary>
        private void ModifyOriginalMemberPerspective()
        {
            bool enable = this.optOriginalStaticMethod.IsChecked.Value || this.optOriginalInstanceMethod.IsChecked.Value || this.optOriginalConstructor.IsChecked.Value;
            this.lblNumberArgs.IsEnabled = enable;
            if (enable)
                this.lblNumberArgs.FontWeight = Avalonia.Media.FontWeight.Normal;
            else
                this.lblNumberArgs.FontWeight = Avalonia.Media.FontWeight.Light;
            this.numNumberArgs.IsEnabled = enable;
            this.txtOriginalMemberName.IsEnabled = !this.optOriginalConstructor.IsChecked.Value;

            // A constructor replacement is offered only for a static method original, and a
            // constructor original forces a static method replacement by disabling the other
            // replacement kinds and checking that one.
            this.optReplacementConstructor.IsEnabled = this.optOriginalStaticMethod.IsChecked.Value;
            this.optReplacementInstanceMethod.IsEnabled = !this.optOriginalConstructor.IsChecked.Value;
            this.optReplacementInstancePropertyOrField.IsEnabled = !this.optOriginalConstructor.IsChecked.Value;
            this.optReplacementStaticPropertyOrField.IsEnabled = !this.optOriginalConstructor.IsChecked.Value;
            if (this.optOriginalConstructor.IsChecked.Value)
                this.optReplacementStaticMethod.IsChecked = true;
        }

        /// <summary>
        /// Shared by the original-member radio buttons; the refresh reads every button's state, so
        /// it only matters that it runs once the selection has changed, and it runs only when the
        /// sender reads as unchecked.
        /// </summary>
        private void OriginalMemberTypeChanged(object sender, RoutedEventArgs e)
        {
            if (sender is RadioButton optMember)
            {
                if (!optMember.IsChecked.Value)
                {
                    ModifyOriginalMemberPerspective();
                    EnableArgumentBecomingInstanceObjectField();
                }
            }
        }

        /// <summary>
        /// Refreshes the controls that depend on the replacement kind: an instance replacement
        /// enables the argument-position field and disables the static class name, and a static one
        /// does the reverse.
        /// </summary>
        private void ModifyReplacementMemberPerspective()
        {
            bool enable = this.optReplacementInstanceMethod.IsChecked.Value || this.optReplacementInstancePropertyOrField.IsChecked.Value;
            this.txtNewStaticMemberClass.IsEnabled = !enable;
            this.lblNewStaticMemberClass.IsEnabled = !enable;
            if (!enable)
                this.lblNewStaticMemberClass.FontWeight = Avalonia.Media.FontWeight.Normal;
            else
                this.lblNewStaticMemberClass.FontWeight = Avalonia.Media.FontWeight.Light;

            // This enabling is provisional; EnableArgumentBecomingInstanceObjectField, which every
            // caller runs afterwards, also requires a static method original and decides the final
            // state.
            this.lblArgumentBecomingInstanceObject.IsEnabled = enable;
            if (enable)
                this.lblArgumentBecomingInstanceObject.FontWeight = Avalonia.Media.FontWeight.Normal;
            else
                this.lblArgumentBecomingInstanceObject.FontWeight = Avalonia.Media.FontWeight.Light;
            this.numArgBecomingInstance.IsEnabled = enable;

            this.lblNewMemberName.IsEnabled = !this.optReplacementConstructor.IsChecked.Value;
            if (!this.optReplacementConstructor.IsChecked.Value)
                this.lblNewMemberName.FontWeight = Avalonia.Media.FontWeight.Normal;
            else
                this.lblNewMemberName.FontWeight = Avalonia.Media.FontWeight.Light;
            this.txtReplacementMemberName.IsEnabled = !this.optReplacementConstructor.IsChecked.Value;

            // The original constructor option is offered only in new mode and never alongside a
            // constructor replacement.
            this.optOriginalConstructor.IsEnabled = _newMode && !this.optReplacementConstructor.IsChecked.Value;
            this.optOriginalInstanceMethod.IsEnabled = !this.optReplacementConstructor.IsChecked.Value;
            this.optOriginalInstancePropertyOrField.IsEnabled = !this.optReplacementConstructor.IsChecked.Value;
            this.optOriginalStaticPropertyOrField.IsEnabled = !this.optReplacementConstructor.IsChecked.Value;
            // A constructor replacement pairs only with a static method original, so that option
            // is selected and the other original kinds, apart from the new-mode constructor
            // option, are disabled.
            if (this.optReplacementConstructor.IsChecked.Value)
                this.optOriginalStaticMethod.IsChecked = true;

            // Argument ordering applies only to replacements that take arguments, which are
            // methods and constructors, never fields or properties.
            bool enableNewArgs = this.optReplacementInstanceMethod.IsChecked.Value || this.optReplacementStaticMethod.IsChecked.Value || this.optReplacementConstructor.IsChecked.Value;
            this.lblNewArgumentList.IsEnabled = enableNewArgs;
            if (enableNewArgs)
                this.lblNewArgumentList.FontWeight = Avalonia.Media.FontWeight.Normal;
            else
                this.lblNewArgumentList.FontWeight = Avalonia.Media.FontWeight.Light;
            this.txtNewArgumentOrdering.IsEnabled = enableNewArgs;
        }

        /// <summary>
        /// Same pattern as OriginalMemberTypeChanged, for the replacement-member radio buttons.
        /// </summary>
        private void ReplacementMemberTypeChanged(object sender, RoutedEventArgs e)
        {
            if (sender is RadioButton optMember)
            {
                if (!optMember.IsChecked.Value)
                {
                    ModifyReplacementMemberPerspective();
                    EnableArgumentBecomingInstanceObjectField();
                }
            }
        }

        /// <summary>
        /// Enables the argument-position field only when a static method original becomes an
        /// instance replacement, the one case where an argument must become the new instance
        /// object; it runs after the perspective methods, so its result is the one that remains.
        /// </summary>
        private void EnableArgumentBecomingInstanceObjectField()
        {
            bool enable = false;
            if (this.optOriginalStaticMethod.IsChecked.Value)
            {
                if (this.optReplacementInstanceMethod.IsChecked.Value || this.optReplacementInstancePropertyOrField.IsChecked.Value)
                    enable = true;
            }
            this.lblArgumentBecomingInstanceObject.IsEnabled = enable;
            if (enable)
                this.lblArgumentBecomingInstanceObject.FontWeight = Avalonia.Media.FontWeight.Normal;
            else
                this.lblArgumentBecomingInstanceObject.FontWeight = Avalonia.Media.FontWeight.Light;
            this.numArgBecomingInstance.IsEnabled = enable;
        }

        /// <summary>
        /// Opens the member-mapping help modally over this dialog, using this window's title.
        /// </summary>
        public async void cmdHelp_Click(object sender, RoutedEventArgs e)
        {
            await new winHelp(Title, DocumentationImages.MemberMapping).ShowDialog(this);
        }
    }
}
