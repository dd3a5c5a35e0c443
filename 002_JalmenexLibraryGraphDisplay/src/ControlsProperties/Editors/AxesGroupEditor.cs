/*
 * Edits an axes group from the property grid in a modal window. The selected grid object serves
 * both as the source of the visualization root and as the control whose Name property the window
 * receives. EditAxesGroup builds enum lists for line thickness and font size and hands them to the
 * window's view model. If the dialog is confirmed, it builds a new AxesGroup from the first two
 * axis view models. Otherwise it returns the incoming group unchanged.
 */
using System;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Windows;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors
{
	internal class AxesGroupEditor : System.Drawing.Design.UITypeEditor
	{
		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(
			System.ComponentModel.ITypeDescriptorContext context) =>
			System.Drawing.Design.UITypeEditorEditStyle.Modal;

		public override object EditValue(
			System.ComponentModel.ITypeDescriptorContext context,
			IServiceProvider provider,
			object value)
		{
			if (value is not AxesGroup axesGroup)
			{
				throw new ArgumentNullException(nameof(value));
			}

			// context.Instance is cast here to UserScreenPropertyGridViewModelDecorator and again
			// at the call below to IControl, so the grid's selected object must be both or a cast
			// exception is thrown.
			var visualizationRoot = ((UserScreenPropertyGridViewModelDecorator) context.Instance)
				.GetDependency<IVisualizationRoot>();

			return EditAxesGroup((IControl) context.Instance, visualizationRoot, axesGroup);
		}

		#region Implementation

		private static AxesGroup EditAxesGroup(IControl control, IVisualizationRoot visualizationRoot, AxesGroup axesGroup)
		{
			var nameProperty = control.GetProperty("Name") ?? throw new ArgumentNullException(nameof(control));

			// The view model gets these lists, and CreateAxis indexes them by the chosen
			// positions, so an index means a place in the order Enum.GetValues returns.
			var validLineThickness = Enum.GetValues(typeof(DomainLayer.Enums.AxisThickness)).Cast<DomainLayer.Enums.AxisThickness>().ToList();
			var validFontSizes = Enum.GetValues(typeof(Fonts.DefaultFontsSizes)).Cast<Fonts.DefaultFontsSizes>()
				.ToList();

			// For example, FontSizeIndex 2 selects the third value in validFontSizes, and the axis
			// colour is stored through ColorsConverter.ToLong.
			Axis CreateAxis(AxisEditorViewModel viewModel, AxisType axisType) => new(
				axisType,
				validFontSizes[viewModel.FontSizeIndex],
				Jalmenex.LibraryGraphDisplay.Converters.ColorsConverter.ToLong(viewModel.AxisColor),
				validLineThickness[viewModel.AxisThicknessIndex],
				viewModel.IsVisible,
				viewModel.AreMinorTicksVisible,
				viewModel.MinimumValue,
				viewModel.MaximumValue);

			var editorViewModel = new AxesGroupEditorViewModel(visualizationRoot, validLineThickness, validFontSizes, axesGroup,
				(string) nameProperty.Value);

			var editorWindow = new AxesCollectionEditorWindow { DataContext = editorViewModel };

			bool? showDialogResult = editorWindow.ShowDialog();

			// ShowDialog returns a nullable bool, and both null and false count as a cancel.
			if (showDialogResult != true)
			{
				return axesGroup;
			}

			// Axes[0] is always taken as horizontal and Axes[1] as vertical, so the view model
			// must keep that order.
			var horizontalAxis = CreateAxis(editorViewModel.Axes[0], AxisType.Horizontal);

			var verticalAxis = CreateAxis(editorViewModel.Axes[1], AxisType.Vertical);

			return new AxesGroup(horizontalAxis, verticalAxis);
		}

		#endregion
	}
}
