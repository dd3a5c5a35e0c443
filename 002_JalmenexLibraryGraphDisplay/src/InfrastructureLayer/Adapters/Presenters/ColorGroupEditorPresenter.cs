/*
 * Provides commands for editing the list of color rows held by the color group view model. The
 * commands insert a default row below the selection, remove the selected row, and pick a row's
 * color through the Windows Forms color dialog. The rows and the current selection both live in
 * the view model. Adding or removing a row also moves the selection, to the new row or to a
 * neighbouring one. The dialog's custom palette is read from the visualization root and written
 * back to it when a root is present.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Jalmenex.BinaryVisualizationFormat;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;
using System;
using System.Linq;
using Colors = System.Drawing.Color;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters
{
    internal sealed class ColorGroupEditorPresenter : ObservableRecipient
    {
        private readonly IVisualizationRoot _visualizationRoot;

        public ColorGroupEditorViewModel ColorGroupEditorViewModel { get; }

        public RelayCommand AddRowBelowCommand { get; }
        public RelayCommand RemoveRowCommand { get; }
        public RelayCommand<DynamicColorViewModel> EditColorCommand { get; }

        public ColorGroupEditorPresenter(ColorGroupEditorViewModel colorGroupEditorViewModel, IVisualizationRoot visualizationRoot)
        {
            ColorGroupEditorViewModel = colorGroupEditorViewModel ?? throw new ArgumentNullException(nameof(colorGroupEditorViewModel));
            _visualizationRoot = visualizationRoot;
            AddRowBelowCommand = new RelayCommand(AddRowBelow, CanAddRow);
            RemoveRowCommand = new RelayCommand(RemoveRow, CanRemoveRow);
            EditColorCommand = new RelayCommand<DynamicColorViewModel>(EditColor);
        }

        /// <summary>
        /// The index is taken before removal, so the row that slides into that position becomes
        /// selected. Rows A, B, C with B selected leave C selected. With C selected, the index 2
        /// equals the new count, so the last row, B, is selected. Removing the only row throws
        /// InvalidOperationException.
        /// </summary>
        public void RemoveRow()
        {
            var index = ColorGroupEditorViewModel.Colors.IndexOf(ColorGroupEditorViewModel.SelectedRow);

            ColorGroupEditorViewModel.Colors.Remove(ColorGroupEditorViewModel.SelectedRow);

            ColorGroupEditorViewModel.SelectedRow = index < ColorGroupEditorViewModel.Colors.Count
                ? ColorGroupEditorViewModel.Colors[index]
                : ColorGroupEditorViewModel.Colors.LastOrDefault() ?? throw new InvalidOperationException();
        }

        /// <summary>
        /// Requires both the view model's own flag and an existing selection.
        /// </summary>
        public bool CanRemoveRow() => ColorGroupEditorViewModel is { CanRemoveRow: true } && ColorGroupEditorViewModel.SelectedRow is not null;

        private void AddRowBelow()
        {
            var defaultColor = DynamicColor.AsDefault();

            // Each new row gets the default dynamic color and the next value the view model
            // reports as free.
            var rowViewModel = ColorGroupEditorViewModel.CreateRow(defaultColor.Color, ColorGroupEditorViewModel.GetNextFreeValue());

            // When the selection is not in the list, IndexOf returns -1, so the row is inserted at
            // position 0.
            ColorGroupEditorViewModel.Colors.Insert(ColorGroupEditorViewModel.Colors.IndexOf(ColorGroupEditorViewModel.SelectedRow) + 1, rowViewModel);
            ColorGroupEditorViewModel.SelectedRow = rowViewModel;
        }

        /// <summary>
        /// The dialog is disposed by the using declaration. The row's color and the custom palette
        /// are written back only when the user confirms with OK.
        /// </summary>
        public void EditColor(DynamicColorViewModel? color)
        {
            using var dialog = new System.Windows.Forms.ColorDialog();

            dialog.CustomColors = _visualizationRoot?.ColorEditorCustomColors?.ToArray() ?? Array.Empty<int>();
            dialog.Color = ColorsConverter.ToDrawingColor(color!.Color);

            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            color.Color = ColorsConverter.ToLong(dialog.Color);

            if (_visualizationRoot is not null)
            {
                _visualizationRoot.ColorEditorCustomColors = dialog.CustomColors;
            }
        }

        /// <summary>
        /// Adding is disabled once the list holds 128 rows.
        /// </summary>
        private bool CanAddRow() => ColorGroupEditorViewModel.Colors.Count < 128;
    }
}
