/*
 * Lets the user browse and edit type-name replacements and, for each type, its member
 * replacements. The constructor loads both dictionaries from ReplacementSettings and fills the
 * type list. Selecting a type fills the member list, and the add, edit and delete handlers change
 * the dictionaries and then rebuild or trim the affected list. Each type item's Tag holds the
 * original type name and each member item's Tag holds its MemberReplacement, so handlers find
 * their data through the selected item. Only the OK button hands the dictionaries back to
 * ReplacementSettings and saves the settings file.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;

namespace Dorbevo;

internal
partial
class
winTypeAndMemberReplacements
: 
Window, IDialogResultWindow
{
	/// <summary>
	/// Member replacements keyed by original type name; PopulateMembers sorts a type's list in
	/// place each time it shows it.
	/// </summary>
	private
	readonly Dictionary<String, List<MemberReplacement>> _clonedMemberReplacements;
	
	/// <summary>
	/// Maps original type name to replacement name; an empty replacement means the type keeps its
	/// name.
	/// </summary>
	private
	readonly Dictionary<String, String> _clonedTypeReplacements;
	
	/// <summary>
	/// Starts as Cancel and becomes OK only in cmdOK_Click, so any other way of closing reports
	/// Cancel to the caller.
	/// </summary>
	public
	DialogResult DialogResult { get; private set; } = DialogResult.Cancel;
	
	public
	winTypeAndMemberReplacements()
	{
		this.InitializeComponent();
		
		// In the designer, stop after InitializeComponent so no settings are read; the
		// dictionaries stay unset there.
		if (Design.IsDesignMode)
		{
			return;
		}
		
		this.Title = "Type and Member Replacements";
		
		_clonedTypeReplacements = ReplacementSettings.TypeReplacements;
		_clonedMemberReplacements = ReplacementSettings.MemberReplacements;
		
		PopulateTypes();
		
		// Nothing is selected yet, so every button that needs a selection starts disabled; the
		// selection handlers enable them.
		cmdEditType.IsEnabled = false;
		cmdDeleteType.IsEnabled = false;
		cmdAddMember.IsEnabled = false;
		cmdEditMember.IsEnabled = false;
		cmdDeleteMember.IsEnabled = false;
	}
	
	protected
	override void OnOpened(EventArgs e)
	{
		base.OnOpened(e);
		
		if (Design.IsDesignMode)
		{
			return;
		}
		
		WindowPositions.Restore(this);
	}
	
	protected
	override void OnClosing(WindowClosingEventArgs e)
	{
		base.OnClosing(e);
		
		// Runs on every close, OK or Cancel, pairing with the restore in OnOpened.
		WindowPositions.Save(this);
	}
	
	private
	void PopulateTypes()
	{
		lsbTypes.Items.Clear();
		
		// Keys are copied and sorted so types appear in sorted order; the Tag keeps the original
		// name for use as the dictionary key.
		List<String> orderedTypes = new List<String>(_clonedTypeReplacements.Keys);
		orderedTypes.Sort();
		
		foreach (String originalType in orderedTypes)
		{
			ListBoxItem item = new ListBoxItem();
			
			item.Content = this.TypeItemDisplay(originalType, _clonedTypeReplacements[originalType]);
			item.Tag = originalType;
			
			lsbTypes.Items.Add(item);
		}
	}
	
	private
	String TypeItemDisplay(String originalType, String replacementType)
	{
		// For example ("Foo", "Bar") shows "Foo (replaced with Bar)", while ("Foo", "") shows "Foo
		// (type name is unchanged)".
		if (replacementType.Length > 0)
		{
			return originalType + " (replaced with " + replacementType + ")";
		}
		else
		{
			return originalType + " (type name is unchanged)";
		}
	}
	
	private
	void lsbTypes_SelectionChanged(Object sender, SelectionChangedEventArgs e)
	{
		// Adding a member and editing or deleting a type all need exactly one selected type.
		cmdAddMember.IsEnabled = lsbTypes.SelectedItems.Count == 1;
		cmdEditType.IsEnabled = lsbTypes.SelectedItems.Count == 1;
		cmdDeleteType.IsEnabled = lsbTypes.SelectedItems.Count == 1;
		
		// Runs even when the selection is cleared, which just empties the member list through
		// ClearMembers.
		PopulateMembers();
	}
	
	private
	void PopulateMembers()
	{
		ClearMembers();
		
		if (lsbTypes.SelectedItems.Count > 0)
		{
			String selectedType = (String)((ListBoxItem)lsbTypes.SelectedItem).Tag;
			
			// A type with no entry in the member dictionary shows an empty member list.
			if (_clonedMemberReplacements.ContainsKey(selectedType))
			{
				List<MemberReplacement> replacements = _clonedMemberReplacements[selectedType];
				
				// Sorting the stored list itself also fixes the order EditMember later indexes
				// into.
				replacements.Sort(delegate (MemberReplacement x, MemberReplacement y)
				{ return x.OriginalMember.CompareTo(y.OriginalMember); });
				
				foreach (MemberReplacement replacement in replacements)
				{
					ListBoxItem item;
					
					// Constructors show the replacement name and argument count, methods the
					// original name plus replacement and count, all other members the two names
					// only.
					if (replacement.IsConstructor)
					{
						item = new ListBoxItem();
						
						item.Content = replacement.ReplacementMember + " (expected arguments is " + replacement.ExpectedArgumentCount + ")";
						item.Tag = replacement;
					}
					else if (replacement.IsMethod)
					{
						item = new ListBoxItem();
						
						item.Content = replacement.OriginalMember + " (" + replacement.ReplacementMember + " - expected arguments is " + replacement.ExpectedArgumentCount + ")";
						item.Tag = replacement;
					}
					else
					{
						item = new ListBoxItem();
						
						item.Content = replacement.OriginalMember + " (" + replacement.ReplacementMember + ")";
						item.Tag = replacement;
					}
					
					lsbMembers.Items.Add(item);
				}
			}
		}
	}
	
	private
	void lsbMembers_SelectionChanged(Object sender, SelectionChangedEventArgs e)
	{
		cmdEditMember.IsEnabled = lsbMembers.SelectedItems.Count == 1;
		cmdDeleteMember.IsEnabled = lsbMembers.SelectedItems.Count == 1;
	}
	
	private
	void ClearMembers()
	{
		lsbMembers.Items.Clear();
		
		cmdEditMember.IsEnabled = false;
		cmdDeleteMember.IsEnabled = false;
	}
	
	private
	async void cmdAddType_Click(Object sender, RoutedEventArgs e)
	{
		// Empty strings open the dialog blank; the existing type dictionary is passed along with
		// them.
		winTypeReplacement frm = new winTypeReplacement("", "", _clonedTypeReplacements);
		
		await frm.ShowDialog(this);
		
		if (frm.DialogResult == DialogResult.OK)
		{
			String originalType = frm.NewOriginalType;
			String replacementType = frm.NewReplacementType;
			
			// An existing key is removed first so Add cannot throw on a duplicate and the new
			// replacement wins.
			if (_clonedTypeReplacements.ContainsKey(originalType))
			{
				_clonedTypeReplacements.Remove(originalType);
			}
			
			_clonedTypeReplacements.Add(originalType, replacementType);
			
			this.PopulateTypes();
			
			// Gives every added type a member list, so later member handlers can index it
			// directly.
			if (!_clonedMemberReplacements.ContainsKey(originalType))
			{
				_clonedMemberReplacements.Add(originalType, new List<MemberReplacement>());
			}
		}
	}
	
	private
	async void cmdEditType_Click(Object sender, RoutedEventArgs e)
	{
		await this.EditType();
	}
	
	private
	async Task EditType()
	{
		// With nothing selected, for example a double-tap on an empty list, nothing happens.
		if (lsbTypes.SelectedItems.Count > 0)
		{
			String selectedType = (String)((ListBoxItem)lsbTypes.SelectedItem).Tag;
			
			String replacementType;
			
			if (_clonedTypeReplacements.ContainsKey(selectedType))
			{
				replacementType = _clonedTypeReplacements[selectedType];
			}
			else
			{
				replacementType = "";
			}
			
			winTypeReplacement frm = new winTypeReplacement(selectedType, replacementType, _clonedTypeReplacements);
			
			await frm.ShowDialog(this);
			
			if (frm.DialogResult == DialogResult.OK)
			{
				String newOriginalType = frm.NewOriginalType;
				String newReplacementType = frm.NewReplacementType;
				
				//If the original type name was changed, then we have to remove the 
				//old type replacement.
				//
				if (_clonedTypeReplacements.ContainsKey(selectedType))
				{
					_clonedTypeReplacements.Remove(selectedType);
				}
				
				// Clears any other entry already using the new name so the Add below cannot throw.
				if (_clonedTypeReplacements.ContainsKey(newOriginalType))
				{
					_clonedTypeReplacements.Remove(newOriginalType);
				}
				
				_clonedTypeReplacements.Add(newOriginalType, newReplacementType);
				
				this.PopulateTypes();
				
				//If the type name was changed then we need to associate the old member
				//replacements with the new type.
				//
				if (selectedType != newOriginalType)
				{
					if (!_clonedMemberReplacements.ContainsKey(newOriginalType))
					{
						if (_clonedMemberReplacements.ContainsKey(selectedType))
						{
							List<MemberReplacement> replacements = _clonedMemberReplacements[selectedType];
							_clonedMemberReplacements.Add(newOriginalType, replacements);
							
							_clonedMemberReplacements.Remove(selectedType);
						}
						else
						{
							_clonedMemberReplacements.Add(newOriginalType, new List<MemberReplacement>());
						}
					}
					
					this.PopulateMembers();
				}
			}
		}
	}
	
	private
	async void lsbTypes_DoubleTapped(Object sender, TappedEventArgs e)
	{
		await this.EditType();
	}
	
	private
	async void cmdDeleteType_Click(Object sender, RoutedEventArgs e)
	{
		if (lsbTypes.SelectedItems.Count > 0)
		{
			String selectedType = (String)((ListBoxItem)lsbTypes.SelectedItem).Tag;
			
			if (_clonedMemberReplacements.ContainsKey(selectedType))
			{
				List<MemberReplacement> members = _clonedMemberReplacements[selectedType];
				
				if (members.Count > 0)
				{
					// Confirmation is asked only when the type has at least one member
					// replacement; declining returns before anything is removed.
					if (!await MessageBoxes.ConfirmAsync(this, "There are replacements specified for this class - are you sure you want to delete it?"))
					{
						return;
					}
				}
				
				_clonedMemberReplacements.Remove(selectedType);
			}
			
			if (_clonedTypeReplacements.ContainsKey(selectedType))
			{
				_clonedTypeReplacements.Remove(selectedType);
			}
			
			// The row is removed directly instead of rebuilding the list; ClearMembers then
			// empties the member pane and disables its buttons.
			lsbTypes.Items.RemoveAt(lsbTypes.SelectedIndex);
			
			this.ClearMembers();
		}
	}
	
	private
	async void cmdAddMember_Click(Object sender, RoutedEventArgs e)
	{
		if (lsbTypes.SelectedItems.Count > 0)
		{
			String selectedType = (String)((ListBoxItem)lsbTypes.SelectedItem).Tag;
			
			// Opened with true and no existing replacement, unlike EditMember, which passes false
			// and the selected one.
			winMemberReplacement frm = new winMemberReplacement(true, null, selectedType, _clonedMemberReplacements);
			
			await frm.ShowDialog(this);
			
			if (frm.DialogResult == DialogResult.OK)
			{
				MemberReplacement replacement = frm.NewMemberReplacement;
				
				// A type without an entry gets a new one-item list instead of failing on the
				// lookup.
				if (_clonedMemberReplacements.ContainsKey(selectedType))
				{
					_clonedMemberReplacements[selectedType].Add(replacement);
				}
				else
				{
					_clonedMemberReplacements.Add(selectedType, new List<MemberReplacement>(new MemberReplacement[] { replacement }));
				}
				
				this.PopulateMembers();
			}
		}
	}
	
	private
	async void cmdEditMember_Click(Object sender, RoutedEventArgs e)
	{
		await this.EditMember();
	}
	
	private
	async Task EditMember()
	{
		if (lsbTypes.SelectedItems.Count > 0 && lsbMembers.SelectedItems.Count > 0)
		{
			String selectedType = (String)((ListBoxItem)lsbTypes.SelectedItem).Tag;
			
			MemberReplacement existingReplacement = (MemberReplacement)((ListBoxItem)lsbMembers.SelectedItem).Tag;
			
			//Get existingIndex BEFORE passing to edit replacement dialog, so that it can't be changed there
			//by a nefarious use of the existing replacement. :)
			//
			int existingIndex = _clonedMemberReplacements[selectedType].IndexOf(existingReplacement);
			
			winMemberReplacement frm = new winMemberReplacement(false, existingReplacement, selectedType, _clonedMemberReplacements);
			
			await frm.ShowDialog(this);
			
			if (frm.DialogResult == DialogResult.OK)
			{
				// With three entries and index 1 edited, two remain after removal, 1 equals 2 - 1,
				// so the new entry is appended; PopulateMembers re-sorts afterward, so display
				// order does not depend on this slot.
				_clonedMemberReplacements[selectedType].RemoveAt(existingIndex);
				
				MemberReplacement replacement = frm.NewMemberReplacement;
				
				if (existingIndex == _clonedMemberReplacements[selectedType].Count - 1)
				{
					_clonedMemberReplacements[selectedType].Add(replacement);
				}
				else
				{
					_clonedMemberReplacements[selectedType].Insert(existingIndex, replacement);
				}
				
				//Update the list item's Tag for this member (otherwise nested edits operate against
				//the OLD member replacement).
				//
				((ListBoxItem)lsbMembers.SelectedItem).Tag = replacement;
				
				this.PopulateMembers();
			}
		}
	}
	
	private
	async void lsbMembers_DoubleTapped(Object sender, TappedEventArgs e)
	{
		await this.EditMember();
	}
	
	private
	void cmdDeleteMember_Click(Object sender, RoutedEventArgs e)
	{
		// A member is deleted only when a type and a member are selected and the member's Tag is
		// non-null; the row is removed without rebuilding the list.
		if (lsbTypes.SelectedItems.Count > 0)
		{
			String selectedType = (String)((ListBoxItem)lsbTypes.SelectedItem).Tag;
			
			if (_clonedMemberReplacements.ContainsKey(selectedType))
			{
				if (lsbMembers.SelectedItems.Count > 0)
				{
					MemberReplacement selectedMember = (MemberReplacement)((ListBoxItem)lsbMembers.SelectedItem).Tag;
					
					if (selectedMember != null)
					{
						// List.Remove drops only the first entry equal to the selected one.
						_clonedMemberReplacements[selectedType].Remove(selectedMember);
						
						lsbMembers.Items.RemoveAt(this.lsbMembers.SelectedIndex);
					}
				}
			}
		}
	}
	
	public
	void cmdOK_Click(Object sender, RoutedEventArgs e)
	{
		// Both dictionaries are handed back before SettingsFile.Save writes the file, so the saved
		// file includes these edits.
		ReplacementSettings.SaveTypeReplacements(_clonedTypeReplacements);
		ReplacementSettings.SaveMemberReplacements(_clonedMemberReplacements);
		
		SettingsFile.Save();
		
		this.DialogResult = DialogResult.OK;
		
		this.Close();
	}
	
	public
	void cmdCancel_Click(Object sender, RoutedEventArgs e)
	{
		// DialogResult stays Cancel, and nothing is passed to ReplacementSettings or written to
		// the settings file.
		this.Close();
	}
	
	public
	async void cmdHelp_Click(Object sender, RoutedEventArgs e)
	{
		// The help window is modal and takes this window's title.
		await new winHelp(this.Title, C2CSConstants.HELP_WIN_TYPE_AND_MEMBER_REPLACEMENTS).ShowDialog(this);
	}
}
