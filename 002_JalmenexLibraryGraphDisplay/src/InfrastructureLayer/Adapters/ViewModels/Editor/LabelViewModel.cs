/*
 * Text label that is edited in place on double-click and validated through IDataErrorInfo. Leaving
 * edit mode sends TextChangedMessage. Validation runs the text property's own validator and
 * reports the exception message as the error. A resize request can only grow the model, never
 * shrink it.
 */
using System.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Messages;
using static Jalmenex.LibraryGraphDisplay.Converters.ColorsConverter;
using System;
using System.Windows;
using System.Windows.Input;
using VariableType = Jalmenex.GraphicInterfaces.VariableType;
using CommunityToolkit.Mvvm.Messaging;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

/// <summary>
/// Представляет ViewModel текста
/// </summary>
public class LabelViewModel : VisualTextControlViewModel, IDataErrorInfo
{
	private readonly BasePropertyElement _text;

	/// <summary>
	/// Every column name returns the same Error, which is the validation result for Text.
	/// </summary>
	public string this[string columnName] => Error;
	public ICommand ResizeCommand { get; }

	/// <summary>
	/// Инициализирует новый экземпляр
	/// </summary>
	public LabelViewModel(VisualControlModel model,
						  IReadOnlyThemeManager themeManager,
						  ChangeAlphaChannelService changeAlphaChannelService,
						  CalculateHeightForControlWithTextService calculateHeightForControlWithTextService) 
	: base(model, themeManager, changeAlphaChannelService, calculateHeightForControlWithTextService)
	{
		_text = model.GetProperty(nameof(Text));
		DoubleClickCommand = new RelayCommand(OnControlDoubleClick);
		ResizeCommand = new RelayCommand<Size>(OnControlResize);
	}

	/// <summary>
	/// Возвращает или задает сожержимое
	/// </summary>
	public string? Text
	{
		get => _text.Value as string;
		set => _text.Value = value;
	}

	public override bool IsInEditMode
	{
		get => _isInEditMode;
		set
		{
			// Returns early when the value is unchanged, so PropertyChanged and the message fire
			// once per real transition.
			if (_isInEditMode == value)
				return;

			_isInEditMode = value;
			OnPropertyChanged(nameof(IsInEditMode));
			// TextChangedMessage is sent only when edit mode ends, not when it starts.
			if (value == false)
				Messenger.Send(new TextChangedMessage());
		}
	}

	public string Error => GetValidationError(Text);

	/// <summary>
	/// Returns an empty string when there is no validator or validation passes; any value the
	/// validator writes back through ref stays in the local copy.
	/// </summary>
	private string GetValidationError(string? text)
	{
		try
		{
			object value = text;
			_text.Validator?.Validate(ref value, Model);
			return string.Empty;
		}
		catch (Exception e)
		{
			return e.Message;
		}
	}

	private void OnControlDoubleClick() => IsInEditMode = true;

	private void OnControlResize(Size controlSize)
	{
		// Each dimension grows only: with Width 100 and Height 50, a size of 120 by 40 sets Width
		// to 120 and keeps Height at 50.
		if (controlSize.Width > Width)
			Model.Width = controlSize.Width;
		if (controlSize.Height > Height)
			Model.Height = controlSize.Height;
	}
}
