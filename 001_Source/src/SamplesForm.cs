/*
 * Prompts for one new name and returns it only after it passes checks. The caller supplies the
 * title, the prompt text, the names already in use and whether the name must be a valid
 * identifier. OK trims the input and rejects empty, non-identifier or duplicate text with a
 * message box, then puts focus back in the text box. Cancel or any other close leaves DialogResult
 * at Cancel and NewItem unset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Threading;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Layout;
using Avalonia.Interactivity;
using System.Diagnostics.CodeAnalysis;

namespace Dorbevo
{
	internal partial class winItemName : global::Avalonia.Controls.Window
	{
		private string _newItem;

		private readonly List<string> _existingItems;

		private readonly bool _checkIfValidIdentifier;

		/// <summary>
		/// Starts as Cancel, so any close other than an accepted OK reports cancellation.
		/// </summary>
		public DialogResult DialogResult { get; private set; } = DialogResult.Cancel;

		public winItemName()
		{
			this.InitializeComponent();
		}

		public winItemName(string title, string prompt, List<string> existingItems, bool checkIfValidIdentifier = true) :
			this()
		{

			this.Title = title;
			lblItem.Content = prompt;
			_existingItems = existingItems;
			_checkIfValidIdentifier = checkIfValidIdentifier;
		}

		protected override void OnOpened(EventArgs e)
		{
			base.OnOpened(e);
			txtItem.Focus();
		}

		public string NewItem
		{
			get
			{
				return _newItem;
			}
		}

		void cmdCancel_Click(object sender,
			RoutedEventArgs e)
		{
			Close();
		}

		async void cmdOK_Click(object sender,
			RoutedEventArgs e)
		{
			string enteredItem = txtItem.Text.Trim();
			if (enteredItem.Length == 0)
			{
				await MessageBoxHelper.ShowMessage(this, "You have not entered an item.");
				txtItem.Focus();
				return;
			}

			if (_checkIfValidIdentifier && !IdentifierValidator.IsValidIdentifier(enteredItem))
			{
				await MessageBoxHelper.ShowMessage(this, "The item must be a valid identifier.");
				txtItem.Focus();
				return;
			}

			// List.Contains compares exactly and case-sensitively, so with "Total" taken, "total"
			// is still accepted.
			if (_existingItems.Contains(enteredItem))
			{
				await MessageBoxHelper.ShowMessage(this, "You have already entered an item with this name.");
				txtItem.Focus();
				return;
			}

			_newItem = enteredItem;
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
