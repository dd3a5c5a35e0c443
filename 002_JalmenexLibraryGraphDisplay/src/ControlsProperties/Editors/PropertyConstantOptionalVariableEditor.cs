/*
 * Edits a PropertyConstantOptionalVariable in a drop-down below the property-grid row. It takes
 * the editor service from the provider, the variable selector from the grid's decorator, and the
 * edited element from the ElementPropertyDescriptor. It then picks a numeric range by the
 * element's type and hosts a WPF control in a WinForms ElementHost inside the drop-down. The
 * returned value is read back from the element once the drop-down closes.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.PropertyConstantOptionalVariables;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors
{
	internal sealed class PropertyConstantOptionalVariableEditor : System.Drawing.Design.UITypeEditor
	{
		/// <summary>
		/// These bounds go to the view model as the allowed range: Integer gets 0 to uint.MaxValue
		/// stored as float, and Float gets a symmetric range.
		/// </summary>
		private const float IntMinValue = 0,
			IntMaxValue = uint.MaxValue,
			FloatMinValue = -21474836f,
			FloatMaxValue = 21474836f;

		private const int EditorElementHostHeight = 100, EditorElementHostWidth = 360;

		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(
			System.ComponentModel.ITypeDescriptorContext? context) =>
			System.Drawing.Design.UITypeEditorEditStyle.DropDown;

		public override object EditValue(
			System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			System.Windows.Forms.Design.IWindowsFormsEditorService editorService = provider
				.GetRequiredService<System.Windows.Forms.Design.IWindowsFormsEditorService>();

			var viewModel = context.Instance as UserScreenPropertyGridViewModelDecorator ??
			                throw new ArgumentException(context.Instance.GetType().FullName);
			var variableSelector = viewModel.GetDependency<IVariableSelector>();

			var elementDescriptor = context.PropertyDescriptor as ElementPropertyDescriptor ??
			                        throw new ArgumentException(context.PropertyDescriptor?.GetType().FullName);

			if (elementDescriptor.PropertyElement is not PropertyConstantOptionalVariable optionalVariableProperty)
			{
				throw new ArgumentException(elementDescriptor.PropertyElement?.GetType().FullName);
			}

			// Only Integer and Float are supported. Any other type throws before any UI is
			// created.
			var (minValue, maxValue) = optionalVariableProperty.TypeProperty switch
			{
				VariableType.Integer => (IntMinValue, IntMaxValue),
				VariableType.Float => (FloatMinValue, FloatMaxValue),
				_ => throw new ArgumentOutOfRangeException(nameof(optionalVariableProperty.TypeProperty))
			};

			var editorViewModel = new PropertyConstantOptionalVariableEditorViewModel(
				optionalVariableProperty,
				viewModel,
				variableSelector,
				minValue,
				maxValue);

			var editorControl = new System.Windows.Forms.Integration.ElementHost
			{
				Height = EditorElementHostHeight,
				Width = EditorElementHostWidth,
				Child = new PropertyConstantOptionalVariableEditorControl {DataContext = editorViewModel}
			};

			// DropDownControl blocks until the drop-down closes, so the Value read next reflects
			// whatever the control changed.
			editorService.DropDownControl(editorControl);

			return optionalVariableProperty.Value;
		}
	}
}
