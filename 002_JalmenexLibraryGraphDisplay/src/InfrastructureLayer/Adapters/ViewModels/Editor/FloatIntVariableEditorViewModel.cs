/*
 * Edits a numeric variable control that can hold an Int or a Float value. A type change first goes
 * through ValueChanging, where ChangeVariableTypeService can veto it. Once a change is accepted,
 * the handler swaps the text formatter, lets the presenter adjust and reset the type-dependent
 * properties, and shows or hides Precision. Initialize applies the same setup at construction,
 * except for Float.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.ChangePropertiesServices;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Events.EventArgs;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.TextFormatters;
using System.Collections.Generic;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using CommunityToolkit.Mvvm.Messaging;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

public class FloatIntVariableEditorViewModel : VariableEditorViewModel
{ 
	protected readonly BasePropertyElement PrecisionProperty;
	protected readonly BasePropertyElement VariableTypeProperty;
	private readonly FloatIntVariableEditorPresenter _presenter;
	/// <summary>
	/// Has only Int and Float keys, so any other VariableType makes the indexer in
	/// ChangePropertiesParameters throw KeyNotFoundException.
	/// </summary>
	private readonly Dictionary<VariableType, ITextFormatter> _formatters;
	private readonly ChangeVariableTypeService _changeVariableTypeService;

	public FloatIntVariableEditorViewModel(VisualControlModel model,
										   FloatIntVariableEditorPresenter presenter,
										   IReadOnlyThemeManager themeManager,
										   IVariableSelector variableSelector,
										   ChangeAlphaChannelService changeAlphaChannelService,
										   ITextFormatter textFormatter,
										   ChangeVariableTypeService changeVariableTypeService,
										   CalculateHeightForControlWithTextService calculateHeightForControlWithTextService,
										   CalculatePaddingForControlService calculatePaddingForControlService)
	: base(model,
		   themeManager,
		   variableSelector,
		   changeAlphaChannelService,
		   calculateHeightForControlWithTextService,
		   calculatePaddingForControlService,
		   textFormatter)
	{
		_changeVariableTypeService = changeVariableTypeService;
		_presenter = presenter;
		_formatters = new Dictionary<VariableType, ITextFormatter>
					  {
						  { VariableType.Int, new IntStringFormatter() },
						  { VariableType.Float, new FloatStringFormatter() }
					  };
			
		// Looked up by literal names rather than nameof, so these strings must match the model's
		// property names.
		PrecisionProperty = GetProperty("Precision");
		VariableTypeProperty = GetProperty("VariableType");
		VariableTypeProperty.ValueChanged += OnVariableTypeChanged;
		VariableTypeProperty.ValueChanging += OnVariableTypeChanging;

		Initialize();
	}

	private void OnVariableTypeChanging(object? sender, ValueChangingEventArgs e)
	{
		// Cancels the pending type change whenever the service returns false, so the value stays
		// unchanged and OnVariableTypeChanged does not run.
		e.Canceled = !_changeVariableTypeService.ChangeProperty(Model, (VariableType) e.NewValue, false);
	}
		
	private void OnVariableTypeChanged(object? sender, PropertyValueEventArgs e)
	{
		// Order matters: the formatter and parameters change first, then the presenter restores
		// defaults for the new type, then Precision's visibility is updated.
		var variableType = (VariableType) VariableTypeProperty.Value!;

		ChangePropertiesParameters(variableType);
		_presenter.RestorePropertiesValuesToDefault(variableType);
		ChangePrecisionPropertyVisibility(variableType);
	}

	/// <summary>
	/// Whatever the type, the presenter first replaces a default name.
	/// </summary>
	private void Initialize()
	{
		var variableType = (VariableType) VariableTypeProperty.Value!;
		_presenter.ChangeNameIfItsDefault(variableType);
			
		// For Float, the formatter passed to the constructor and the current property visibility
		// are kept as they are.
		if (variableType == VariableType.Float)
			return;

		ChangePropertiesParameters(variableType);
		ChangePrecisionPropertyVisibility(variableType);
	}

	private void ChangePropertiesParameters(VariableType variableType)
	{
		TextFormatter = _formatters[variableType];
		_presenter.ChangePropertiesParameters(variableType);
	}

	private void ChangePrecisionPropertyVisibility(VariableType variableType)
	{
		// Precision is hidden only for Int and shown for every other type; the message tells
		// listeners which model's property list changed.
		if (variableType == VariableType.Int)
			Model.CollapseProperty(PrecisionProperty);
		else
			Model.ShowProperty(PrecisionProperty);

		Messenger.Send(new Messages.PropertyVisibilityChangedMessage(Model.Id));
	}

	protected override void OnDeactivated()
	{
		VariableTypeProperty.ValueChanged -= OnVariableTypeChanged;
		VariableTypeProperty.ValueChanging -= OnVariableTypeChanging;
		// Besides detaching both handlers, releases the presenter's own subscriptions.
		_presenter.Unsubscribe();
		base.OnDeactivated();
	}
}
