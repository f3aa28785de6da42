/*
 * A dialog for editing an ordered list of custom string replacements held in a view model, with
 * add, edit, delete and move up or down. Each change edits the view model's list in place, then
 * clears and resets the grid's DataContext so it shows the list again, and updates the button
 * states from the current selection. OK copies the list into graVariables and sets OKOrCancel to
 * OK. Cancel or any other close leaves the stored replacements as they were. Window size and
 * position are restored on open and saved on close.
 */
using System;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Input;
using System.Collections.Generic;
using System.Threading.Tasks;
using JavaToCSharpLogic;
using AvaloniaMVVM.ViewModels;

namespace Dorbevo
{
    internal partial class winCustomStringReplacements : Window, IOKOrCancelDialog
    {
        /// <summary>
        /// Starts as Cancel, so closing by the title bar or Cancel reports Cancel to the caller.
        /// </summary>
        public OKOrCancel OKOrCancel { get; private set; } = OKOrCancel.Cancel;
        private readonly CustomStringReplacementsViewModel _viewModel;

        public winCustomStringReplacements()
        {
            InitializeComponent();
            // In the designer the constructor stops here, so _viewModel stays null and no handler
            // logic runs.
            if (Avalonia.Controls.Design.IsDesignMode) return;

            Title = "Custom String Replacements";
            _viewModel = new CustomStringReplacementsViewModel();
            grdReplacements.DataContext = _viewModel;
            EnableOrDisableEditAndDeleteAbility();
            EnableUpDownButtons();
        }
        protected override void OnOpened(EventArgs e)
        {
            base.OnOpened(e);
            if (Design.IsDesignMode) return;

            // Runs here and not in the constructor, so the saved state is applied once the window
            // is opened.
            FrmMain.RestoreWindowState(this);
        }

        protected override void OnClosing(WindowClosingEventArgs e)
        {
            // Runs on every close path, so OK, Cancel and the title bar all save the window state.
            base.OnClosing(e); FrmMain.SaveWindowState(this);
        }

        private void EnableUpDownButtons()
        {
            cmdUp.IsEnabled = grdReplacements.SelectedIndex > 0;
            // With three items, index 2 turns Down off and index 0 turns Up off. Index -1, no
            // selection, turns both off.
            cmdDown.IsEnabled = grdReplacements.SelectedIndex > -1 && grdReplacements.SelectedIndex < _viewModel._stringReplacementList.Count - 1;
        }

        private async void cmdDown_Click(object? sender, RoutedEventArgs e)
        {
            try
            {
                if (grdReplacements.SelectedItem != null)
                {
                    CustomStringReplacement stringReplacement = grdReplacements.SelectedItem as CustomStringReplacement;
                    int x = grdReplacements.SelectedIndex;
                    // Example: with [A, B, C] and B selected at index 1, RemoveAt gives [A, C] and
                    // Insert at 2 gives [A, C, B].
                    _viewModel._stringReplacementList.RemoveAt(x);
                    _viewModel._stringReplacementList.Insert(x + 1, stringReplacement);
                    // The list is changed in place, so the DataContext is cleared and set again to
                    // make the grid show the new order.
                    grdReplacements.DataContext = null;
                    grdReplacements.DataContext = _viewModel;
                    EnableUpDownButtons();
                }
            }
            catch { }
        }

        private async void cmdUp_Click(object? sender, RoutedEventArgs e)
        {
            try
            {
                if (grdReplacements.SelectedItem != null)
                {
                    CustomStringReplacement stringReplacement = grdReplacements.SelectedItem as CustomStringReplacement;
                    int x = grdReplacements.SelectedIndex;
                    _viewModel._stringReplacementList.RemoveAt(x);
                    // Example: with [A, B, C] and B selected at index 1, RemoveAt gives [A, C] and
                    // Insert at 0 gives [B, A, C].
                    _viewModel._stringReplacementList.Insert(x - 1, stringReplacement);
                    grdReplacements.DataContext = null;
                    grdReplacements.DataContext = _viewModel;
                    EnableUpDownButtons();
                }
            }
            catch { }
        }

        private void EnableOrDisableEditAndDeleteAbility()
        {
            cmdEdit.IsEnabled = grdReplacements.SelectedIndex > -1;
            cmdDelete.IsEnabled = grdReplacements.SelectedIndex > -1;
        }

        private async void cmdAdd_Click(object? sender, RoutedEventArgs e)
        {
            // Blank item passed to the item dialog as its starting values. It reaches the list
            // only if the dialog ends with OK.
            CustomStringReplacement newStringReplacementItem = new CustomStringReplacement("", "", true, true, true, true, false, false, false);
            winCustomStringReplacementItem inst = new winCustomStringReplacementItem(newStringReplacementItem);
            await inst.ShowDialog(this);
            if (inst.OKOrCancel == OKOrCancel.OK)
            {
                // New items are added at the end, so they are applied after the existing ones.
                _viewModel._stringReplacementList.Add(inst.NewStringReplacement);
                grdReplacements.DataContext = null;
                grdReplacements.DataContext = _viewModel;
                EnableOrDisableEditAndDeleteAbility();
                EnableUpDownButtons();
            }
        }

        private async void cmdEdit_Click(object? sender, RoutedEventArgs e)
        {
            await EditCustomReplacement();
        }

        private async void grdReplacements_DoubleTapped(object? sender, TappedEventArgs e)
        {
            await EditCustomReplacement();
        }

        private async Task EditCustomReplacement()
        {
            if (grdReplacements.SelectedItem != null)
            {
                // The item dialog gets the current item, and its result, NewStringReplacement, is
                // read only after OK.
                CustomStringReplacement curItem = grdReplacements.SelectedItem as CustomStringReplacement;
                winCustomStringReplacementItem inst = new winCustomStringReplacementItem(curItem);
                await inst.ShowDialog(this);
                if (inst.OKOrCancel == OKOrCancel.OK)
                {
                    int x = grdReplacements.SelectedIndex;
                    _viewModel._stringReplacementList.RemoveAt(x);
                    // The edited item goes back at the same index, so its place in the order is
                    // kept.
                    _viewModel._stringReplacementList.Insert(x, inst.NewStringReplacement);
                    grdReplacements.DataContext = null;
                    grdReplacements.DataContext = _viewModel;
                }
            }
        }

        private void cmdDelete_Click(object? sender, RoutedEventArgs e)
        {
            if (grdReplacements.SelectedItem != null)
            {
                // Removes the first list entry equal to the selected object and leaves the others
                // in order.
                _viewModel._stringReplacementList.Remove(grdReplacements.SelectedItem as CustomStringReplacement);
                grdReplacements.DataContext = null;
                grdReplacements.DataContext = _viewModel;
                EnableOrDisableEditAndDeleteAbility();
                EnableUpDownButtons();
            }
        }

        private void grdReplacements_SelectionChanged(object? sender, SelectionChangedEventArgs e)
        {
            EnableOrDisableEditAndDeleteAbility();
            EnableUpDownButtons();
        }
    
        public void cmdOK_Click(object? sender, RoutedEventArgs e)
        {
            // Stores a copy of the list, so changes made in this view model after OK don't reach
            // the stored list.
            graVariables.SetCustomStringReplacements(new List<CustomStringReplacement>(_viewModel._stringReplacementList));
            OKOrCancel = OKOrCancel.OK;
            Close();
        }

        public void cmdCancel_Click(object? sender, RoutedEventArgs e) { Close(); }

        public async void cmdHelp_Click(object? sender, RoutedEventArgs e)
        {
            await new winHelp(Title, HelpTopics.CustomStringReplacements).ShowDialog(this);
        }
    }
}
