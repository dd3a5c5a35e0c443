/*
 * Sizes a text label automatically. Its width is measured from the text with WidthCalculation plus
 * 6 and written to the model's width property element. Its height comes from _heightFromFontSize
 * for the current font size. This recalculation runs in the constructor, on the Text property
 * element's PropertyChanged event, and on "Text" or "FontSize" notifications from the base class.
 * CoordinateX is clamped with the cached width so the label stays inside the screen width.
 */
using System;
using System.ComponentModel;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Controls.Base;
using Jalmenex.LibraryGraphDisplay.Models;

namespace Jalmenex.LibraryGraphDisplay.ViewModels.Controls
{
	public class LabelViewModel : TextVisualElementViewModel
	{
		private readonly BasePropertyElement _text;
		private uint _width;

		public LabelViewModel(VisualElementModel model) : base(model)
		{
			_text = model.GetProperty("Text");
			_text.PropertyChanged += OnTextChanged;
			// The width is cached in _width because the Width getter returns this field, not the
			// model value.
			_width = (uint)(WidthCalculation(Text) + 6);
			_widthProp.Value = _width;
			// The font size is converted to a byte before the lookup, so a value above 255 fails
			// the conversion with an OverflowException.
			_heightProp.Value = _heightFromFontSize[(byte)Convert.ChangeType(_fontSize.Value, typeof(byte))];
		}

		public override double CoordinateX
		{
			get
			{
				return _model.CoordinateX;
			}
			set
			{
				if (Math.Abs(CoordinateX - value) < 0.001)
				{
					return;
				}

				// Values below 0.0001, negatives included, snap to the left edge.
				if (value < 0.0001)
				{
					_model.CoordinateX = 0;
				}
				else
				{
					// The cached text width sets the limit. For example, screen width 480 and
					// width 106 allow at most 374.
					var maxX = VisualizationAdapter.ScreenWidth - _width;
					if (value > maxX)
					{
						_model.CoordinateX = (ushort)maxX;
					}
					else
					{
						_model.CoordinateX = (ushort)value;
					}
				}

				RaisePropertyChanged(() => CoordinateX);
			}
		}

		public override uint Width
		{
			get
			{
				return _width;
			}
		}

		public string Text
		{
			get
			{
				return _text.Value as string;
			}
		}

		protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			RaisePropertyChanged(e.PropertyName);
			// New text changes only the width; the height depends on font size alone.
			if (e.PropertyName == "Text")
			{
				_width = (uint)(WidthCalculation(Text) + 6);
				_widthProp.Value = _width;
				RaisePropertyChanged(() => Width);
			}
			// A font size change alters both the measured width and the table-based height, so
			// both are rewritten and raised.
			if (e.PropertyName == "FontSize")
			{
				_width = (uint)(WidthCalculation(Text) + 6);
				_widthProp.Value = _width;
				_heightProp.Value = _heightFromFontSize[(byte)Convert.ChangeType(_fontSize.Value, typeof(byte))];
				RaisePropertyChanged(() => Width);
				RaisePropertyChanged(() => Height);
			}
		}

		private void OnTextChanged(object obj, PropertyChangedEventArgs args)
		{
			// Recomputes the width when the Text property element itself reports a change.
			_width = (uint)(WidthCalculation(Text) + 6);
			_widthProp.Value = _width;
			RaisePropertyChanged(() => Width);
		}
	}
}
