/*
 * Edits a ParameterCollection in a modal window, reached two ways. The property grid calls
 * EditValue, which gets the variable selector and dialog service from the grid's decorator and
 * reads the control's Column3Visibility flag. Code can instead call Edit through
 * IParametersListEditor, using the services given to the constructor. Both paths meet in
 * EditParametersCollection, which wraps each Parameter in a ParameterViewModel sharing one pair of
 * validators, shows the window, then turns the edited view models back into new Parameters. A
 * cancelled dialog returns the original collection.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Validation;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Windows;
using Jalmenex.LibraryGraphDisplay.Models;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors
{
	internal class ParameterCollectionEditor : UITypeEditor, IParametersListEditor
	{
		/// <summary>
		/// Edit depends on these fields, which only the two-argument constructor sets.
		/// </summary>
		private readonly IVariableSelector _variableSelector;
		private readonly IDialogMessageService _dialogMessageService;

		public ParameterCollectionEditor(
			IVariableSelector variableSelector,
			IDialogMessageService dialogMessageService)
		{
			_variableSelector = variableSelector;
			_dialogMessageService = dialogMessageService;
		}

		public ParameterCollection Edit(ParameterCollection parameters, bool canEditMeasuringUnits)
		{
			return EditParametersCollection(_variableSelector, _dialogMessageService, parameters, canEditMeasuringUnits);
		}

		/// <summary>
		/// With this constructor both fields stay null, so such an instance works only through
		/// EditValue, which takes its services from the grid context.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public ParameterCollectionEditor()
		{
		}

		#region UiTypeEditor realization

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext? context) =>
			UITypeEditorEditStyle.Modal;

		public override object EditValue(ITypeDescriptorContext? context, IServiceProvider? provider, object? value)
		{
			if (value is not ParameterCollection parameters)
			{
				throw new ArgumentNullException(nameof(value));
			}

			var userScreenPropertyGridViewModelDecorator = (UserScreenPropertyGridViewModelDecorator) context!.Instance;
			var variableSelector = userScreenPropertyGridViewModelDecorator.GetDependency<IVariableSelector>();
			var dialogMessageService = userScreenPropertyGridViewModelDecorator.GetDependency<IDialogMessageService>();

			var control = (IControl) context.Instance;
			var parametersVisibilityVariableProperty =
				control.GetProperty("Column3Visibility") ?? throw new ArgumentNullException(nameof(control));

			// The Column3Visibility value decides whether measuring units can be edited. It is
			// unboxed straight to bool, so a null or non-bool value throws.
			bool canEditMeasuringUnits = (bool) parametersVisibilityVariableProperty.Value!;

			return EditParametersCollection(variableSelector, dialogMessageService, parameters, canEditMeasuringUnits);
		}

		#endregion

		#region Implementation

		private static ParameterCollection EditParametersCollection(IVariableSelector variableSelector,
			IDialogMessageService dialogMessageService, ParameterCollection parameters, bool canEditMeasuringUnits)
		{
			// One instance of each validator is shared by the collection view model and every
			// parameter view model.
			var charactersCountValidator = new CharactersCountValidator();
			var variableRangeValidator = new DynamicStringRangeValueValidator();

			// The Select is passed unevaluated, so CreateViewModel runs only when the collection
			// view model enumerates the sequence.
			var editorViewModel = new ParameterCollectionEditorViewModel(
				parameters.Parameters.Select(item =>
					CreateViewModel(item, variableSelector, charactersCountValidator, variableRangeValidator,
						dialogMessageService)),
				variableSelector, dialogMessageService, charactersCountValidator, variableRangeValidator,
				canEditMeasuringUnits);
			var editorWindow = new ParameterCollectionEditorWindow { DataContext = editorViewModel };

			var showDialogResult = editorWindow.ShowDialog();

			// This runs before the result is checked, so subscriptions are cleaned up whether the
			// dialog was confirmed or cancelled.
			editorViewModel.CleanSubscriptions();

			if (showDialogResult != true)
			{
				return parameters;
			}

			// ToArray materialises the parameters in the view model's current order into a new
			// collection, and the input collection is left unchanged.
			var result = new ParameterCollection(
				editorViewModel.Parameters.Select(CreateParameterFromViewModel).ToArray());

			return result;
		}

		private static ParameterViewModel CreateViewModel(
			Parameter parameter,
			IVariableSelector variableSelector,
			CharactersCountValidator charactersCountValidator,
			IBindedVariableRangeValueValidator variableRangeValidator,
			IDialogMessageService dialogMessageService)
		{
			// Null counts become empty strings for the text fields. CreateParameterFromViewModel
			// reverses this: "" or "abc" fails int.TryParse and gives null, while "12" gives 12.
			var charactersCount = parameter.CharactersCount?.ToString() ?? string.Empty;
			var decimalPlacesCount = parameter.DecimalPlaces?.ToString() ?? string.Empty;

			return new ParameterViewModel(
				parameter.Name,
				parameter.MeasuringUnit,
				charactersCount,
				decimalPlacesCount,
				parameter.Variable,
				parameter.Visibility,
				parameter.DisplayFormat,
				parameter.Strings.StringGroupItems,
				variableSelector,
				charactersCountValidator,
				variableRangeValidator,
				dialogMessageService);
		}

		private static Parameter CreateParameterFromViewModel(ParameterViewModel viewModel)
		{
			int? charactersCount = int.TryParse(viewModel.CharactersCount, out int result) ? result : null;
			int? decimalPlaces = int.TryParse(viewModel.DecimalPlaces, out result) ? result : null;

			// The string group is rebuilt from StringsWithUniqueVariable of the nested editor view
			// model, not copied from the original parameter.
			return new Parameter(viewModel.Name, viewModel.MeasuringUnit, charactersCount, decimalPlaces,
				viewModel.Variable, viewModel.VisibilityVariable, viewModel.DisplayFormat,
				new StringGroup {StringGroupItems = viewModel.StringGroup.StringGroupEditorViewModel.StringsWithUniqueVariable});
		}

		#endregion
	}
}
