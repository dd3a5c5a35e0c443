/*
 * Holds an integer style property that is edited as text. Each text assignment is parsed with the
 * invariant culture and checked against MinValue and MaxValue. Valid text updates Value, and marks
 * the property modified only when the number changes. Invalid text shows a range message, and the
 * text reverts to the last valid value.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles;

internal sealed class LongStylePropertyViewModel : StylePropertyViewModel
{
	private readonly IDialogMessageService _dialogMessageService;

	private long _value;

	private string _text;

	public int MinValue { get; }

	public int MaxValue { get; }

	public long Value
	{
		get
		{
			return _value;
		}
		private set
		{
			_value = value;
			OnPropertyChanged("Value");
			OnPropertyChanged("DisplayValue");
		}
	}

	public string Text
	{
		get
		{
			return _text;
		}
		set
		{
			string text = value ?? string.Empty;
			long parsedValue;
			// Null becomes empty text, which fails to parse and so reverts. Example with the range
			// 0..100 and value 5: "250" shows the message and Text becomes "5", while "7" sets
			// Value to 7.
			if (!TryGetValidValue(text, out parsedValue))
			{
				ShowRangeMessage();
				text = _value.ToString(CultureInfo.InvariantCulture);
			}
			else if (parsedValue != _value)
			{
				Value = parsedValue;
				MarkAsModified();
			}
			// Text is stored and announced even after a rejection, so a bound editor reloads the
			// reverted string.
			_text = text;
			OnPropertyChanged("Text");
		}
	}

	public override string DisplayValue => Value.ToString();

	public LongStylePropertyViewModel(string name, string displayName, long value, int minValue, int maxValue, IDialogMessageService dialogMessageService, bool isApplied)
		: base(name, displayName, isApplied)
	{
		_dialogMessageService = dialogMessageService ?? throw new ArgumentNullException("dialogMessageService");
		MinValue = minValue;
		MaxValue = maxValue;
		_value = value;
		_text = _value.ToString(CultureInfo.InvariantCulture);
	}

	private bool TryGetValidValue(string text, out long value)
	{
		if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) && value >= MinValue)
		{
			return value <= MaxValue;
		}
		return false;
	}

	private void ShowRangeMessage()
	{
		_dialogMessageService.Show(string.Format(Resources.ErrorValueRangeWithoutBold, MinValue, MaxValue), Resources.JalmenexLogicTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation);
	}
}
