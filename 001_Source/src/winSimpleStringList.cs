/*
 * Shows a dialog for editing a list of strings: the user can add and delete entries and commits
 * them with OK. The constructor fills the list box from the details object. Each add rebuilds the
 * whole box from a freshly sorted list, and deletes keep the remaining order, so the display stays
 * alphabetical. OK reads the box back into a list and, for the bypass-types list, hands it to
 * Globals. Window placement is restored on open and saved on close.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using JavaToCSharpLogic;
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Avalonia.Controls.Primitives;

namespace Dorbevo
{
    internal partial class winSimpleStringList : Window, IDialogOutcomeWindow
    {
        #pragma warning disable IDE1006
        //========================
        #pragma warning disable IDE0090
        readonly StringListDialogDetails _dialogDetails = null;
        #pragma warning disable 0169, 649 // Disable unused and unassigned form field warnings in InitializeComponent.
        #pragma warning restore 0169, 649 
        #pragma warning restore IDE1006
        #pragma warning restore IDE0090
        //========================

        public DialogOutcome DialogOutcome { get; private set; } = DialogOutcome.Cancel;


        //Constructors
        //========================
        public winSimpleStringList()
        {
            InitializeComponent();
        }


        public winSimpleStringList(StringListDialogDetails details)
            : this()
        {
            this.Title = details.DialogTitle;
            _dialogDetails = details;
            lblBoxLabel.Content = details.BoxLabel;
            PopulateFromList(details.Items);
            // Delete starts disabled because no row is selected yet; lsbStrings_SelectionChanged
            // enables it later.
            cmdDelete.IsEnabled = false;
        }
        //========================


        protected override void OnOpened(EventArgs e)
        {
            base.OnOpened(e);

            // Skips the placement restore when the designer hosts the window, so saved positions
            // are read only in real runs.
            if (Design.IsDesignMode)
            {
                return;
            }
            #pragma warning disable 612
            WindowPlacement.Restore(this);
            #pragma warning restore 612
        }

        protected override void OnClosing(WindowClosingEventArgs e)
        {
            base.OnClosing(e);

            #pragma warning disable 612
            WindowPlacement.Save(this);
            #pragma warning restore 612
        }


        /// <summary>
        /// Sorts the passed list in place, so the caller's list (for example details.Items) is left
        /// sorted too; existing rows are discarded and one ListBoxItem is built per string.
        /// </summary>
        void PopulateFromList(List<string> items)
        {
            lsbStrings.Items.Clear();

            items.Sort();

            foreach (string item in items)
            {
                ListBoxItem newListItem = new ListBoxItem();
                newListItem.Content = item;
                lsbStrings.Items.Add(newListItem);
            }
        }


        public void cmdOK_Click(object? sender, RoutedEventArgs e)
        {
            List<string> newItemList = new List<string>();

            // Items are read in display order, so the committed list comes out sorted; an empty
            // box yields an empty list.
            for (int itemNumber = 0; itemNumber < lsbStrings.Items.Count; itemNumber++)
            {
                string newItem = ((ListBoxItem)lsbStrings.Items[itemNumber]).Content!.ToString();
                newItemList.Add(newItem);
            }

            // For BypassTypes the list goes to Globals.SetBypassTypes; the other three list types
            // have no action in this switch, yet the outcome is still set to OK.
            switch (_dialogDetails.ListType)
            {
                case StringListType.BypassTypes:
                    Globals.SetBypassTypes(newItemList);
                    break;


                case StringListType.CPlusToCSharpStructTargets:
                    break;

                case StringListType.DotNetSourceAssumedNamespaces:
                    break;

                case StringListType.DotNetSourceIgnoredAssemblies:
                    break;
            }

            this.DialogOutcome = DialogOutcome.OK;
            Close();
        }


        public void cmdCancel_Click(object? sender, RoutedEventArgs e)
        {
            Close();
        }


        public async void cmdAdd_Click(object? sender, RoutedEventArgs e)
        {
            // Snapshot of the current entries; it is passed to the name dialog and, on success,
            // extended and used to rebuild the box.
            List<string> currentItems = new List<string>();

            foreach (ListBoxItem next in lsbStrings.Items.Cast<ListBoxItem>())
            {
                currentItems.Add(next.Content!.ToString());
            }


            winItemName dialogItemName = new winItemName(_dialogDetails.ItemNameTitle, _dialogDetails.ItemNameLabel, currentItems, true);
            await dialogItemName.ShowDialog(this);

            if (dialogItemName.DialogOutcome == DialogOutcome.OK)
            {
                string newItem = dialogItemName.NewItem!;

                // A name failing the identifier check is reported and dropped, leaving the list
                // unchanged; for example, a valid "Foo" added to Bar, Zed rebuilds the box as Bar,
                // Foo, Zed.
                if (!IdentifierRules.IsValidIdentifier(newItem))
                {
                    await CallMsgbox.ShowMessage(this, "The term '" + newItem + "' does not have identifier format.");
                }
                else
                {
                    currentItems.Add(newItem);
                    PopulateFromList(currentItems);
                }
            }
        }


        public void cmdDelete_Click(object? sender, RoutedEventArgs e)
        {
            // Acts only on a single selected row; Delete is then disabled until a new single
            // selection re-enables it.
            if (lsbStrings.SelectedItems.Count == 1)
            {
                lsbStrings.Items.RemoveAt(lsbStrings.SelectedIndex);
                cmdDelete.IsEnabled = false;
            }
        }


        void lsbStrings_SelectionChanged(object? sender, SelectionChangedEventArgs e)
        {
            // Enabled only for exactly one selected row, matching the check in cmdDelete_Click.
            cmdDelete.IsEnabled = (lsbStrings.SelectedItems.Count == 1);
        }


        async public void cmdHelp_Click(object? sender, RoutedEventArgs e)
        {
            // Shows the details object's help text modally over this dialog, under this window's
            // title.
            await new winHelp(this.Title, _dialogDetails.HelpText).ShowDialog(this);
        }


    }
}
