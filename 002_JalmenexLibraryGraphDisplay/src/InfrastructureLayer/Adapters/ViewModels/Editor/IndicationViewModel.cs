/*
 * Indicator control with two modes. MultiColored shows a colour group and an out-of-list colour
 * and requires an Int variable. Every other indicator type shows the Color and ColorFalse
 * properties and requires a Bool variable. A mode change is first checked by
 * ChangeVariableTypeService and can be cancelled. Once accepted, it swaps property visibility,
 * announces the visibility change and refreshes ActiveColor.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.ChangePropertiesServices;
using Jalmenex.LibraryGraphDisplay.Controls.Adorners;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Events.EventArgs;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using static Jalmenex.LibraryGraphDisplay.Converters.ColorsConverter;
using BasePropertyElement = Jalmenex.LibraryGraphDisplay.BasePropertyElement;
using Messages = Jalmenex.LibraryGraphDisplay.Messages;
using VariableType = Jalmenex.GraphicInterfaces.VariableType;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

public class IndicationViewModel : VariableEditorViewModel
{
	private readonly BasePropertyElement _colorProperty;
	private readonly BasePropertyElement _colorFalseProperty;
	private readonly BasePropertyElement _indicatorTypeProperty;
	private readonly BasePropertyElement _colorsProperty;
	private readonly BasePropertyElement _outOfListColorProperty;
	private readonly ChangeVariableTypeService _changeVariableTypeService;

	public override System.Windows.Media.Color ActiveColor
	{
		get
		{
			// In MultiColored mode, the first dynamic colour of the group is used; if the group is
			// missing or empty, this falls through to the Color property.
			if (GetCurrentIndicatorType() == IndicatorType.MultiColored)
				if (_colorsProperty.Value is ColorGroup colorOptions)
					if (colorOptions.DynamicColors.FirstOrDefault() is { } option)
						return option.Color.ToMediaColor();

			return ((long)_colorProperty.Value!).ToMediaColor();
		}
	}

	/// <summary>
	/// Keeps the indicator at least 20 by 20.
	/// </summary>
	public override double MinHeight => 20;
	public override double MinWidth => 20;

	public IndicationViewModel(VisualControlModel model,
							   IReadOnlyThemeManager themeManager,
							   IVariableSelector variableSelector,
							   ChangeAlphaChannelService changeAlphaChannelService,
							   CalculateHeightForControlWithTextService calculateHeightForControlWithTextService,
							   CalculatePaddingForControlService calculatePaddingForControlService,
							   ChangeVariableTypeService changeVariableTypeService) 
	: base(model,
		   themeManager,
		   variableSelector,
		   changeAlphaChannelService,
		   calculateHeightForControlWithTextService,
		   calculatePaddingForControlService,
		   null)
	{
		DecoratorTypes = new List<Type> { typeof(BorderAdorner) };
		_colorProperty = GetProperty(nameof(VisualControlModel.Color));
		_colorFalseProperty = GetProperty(nameof(VisualControlModel.ColorFalse));
		_indicatorTypeProperty = GetProperty(nameof(VisualControlModel.IndicatorType));
		_colorsProperty = GetProperty(nameof(VisualControlModel.Colors));
		_outOfListColorProperty = GetProperty(nameof(VisualControlModel.OutOfListColor));
		_changeVariableTypeService = changeVariableTypeService;

		// Visibility is applied before the handlers are attached, so it matches the stored mode
		// from the start.
		ApplyIndicatorTypeVisibility(GetCurrentIndicatorType());

		_indicatorTypeProperty.ValueChanging += OnIndicatorTypeChanging;
		_indicatorTypeProperty.ValueChanged += OnIndicatorTypeChanged;
		_colorsProperty.ValueChanged += OnColorsCollectionChanged;
	}

	private IndicatorType GetCurrentIndicatorType()
		=> (IndicatorType) _indicatorTypeProperty.Value!;

	private void OnIndicatorTypeChanging(object sender, ValueChangingEventArgs e)
	{
		// MultiColored needs an Int variable and every other type needs a Bool; if the service
		// refuses to change the variable type, the mode change is cancelled.
		var variableType = 
			(IndicatorType)e.NewValue == IndicatorType.MultiColored 
				 ? VariableType.Int 
				 : VariableType.Bool;

		e.Canceled = !_changeVariableTypeService.ChangeProperty(Model, variableType, false);
	}

	private void OnIndicatorTypeChanged(object? sender, PropertyValueEventArgs e)
	{
		ApplyIndicatorTypeVisibility(GetCurrentIndicatorType());
		// Listeners learn which model's property list changed, and the colour binding is refreshed
		// for the new mode.
		Messenger.Send(new Messages.PropertyVisibilityChangedMessage(Model.Id));
		OnPropertyChanged(nameof(ActiveColor));
	}

	private void OnColorsCollectionChanged(object? sender, PropertyValueEventArgs e)
	{
		// Any edit to the colour group can change the first colour, so ActiveColor is raised
		// again.
		Messenger.Send(new Messages.ColorGroupCollectionChangedMessage());
		OnPropertyChanged(nameof(ActiveColor));
	}

	private void ApplyIndicatorTypeVisibility(IndicatorType indicatorType)
	{
		// The two modes show complementary sets: each of the four colour properties is visible in
		// exactly one mode.
		if (indicatorType == IndicatorType.MultiColored)
		{
			Model.CollapseProperty(_colorProperty);
			Model.CollapseProperty(_colorFalseProperty);
			Model.ShowProperty(_colorsProperty);
			Model.ShowProperty(_outOfListColorProperty);
		}
		else
		{
			Model.ShowProperty(_colorProperty);
			Model.ShowProperty(_colorFalseProperty);
			Model.CollapseProperty(_colorsProperty);
			Model.CollapseProperty(_outOfListColorProperty);
		}
	}

	protected override void OnDeactivated()
	{
		_indicatorTypeProperty.ValueChanging -= OnIndicatorTypeChanging;
		_indicatorTypeProperty.ValueChanged -= OnIndicatorTypeChanged;
		_colorsProperty.ValueChanged -= OnColorsCollectionChanged;
		base.OnDeactivated();
	}
}
