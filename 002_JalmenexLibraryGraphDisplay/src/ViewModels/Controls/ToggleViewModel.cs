/*
 * Lays out a toggle switch whose geometry follows its font size. _outRadiusFromFontSize maps font
 * sizes 13, 24 and 32 to an outer radius. KnobRadius, OutDiameter and the left and right knob
 * centres are derived from that radius. Height comes from _heightFromFontSize. The minimum width
 * is 5 plus the measured TextOff width plus three outer radii. It is recomputed on text and font
 * size changes, and the stored width is raised to it when smaller. Any font size outside the three
 * keys throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Controls.Adorners;
using Jalmenex.LibraryGraphDisplay.Controls.Base;
using Jalmenex.LibraryGraphDisplay.Enums;
using Jalmenex.LibraryGraphDisplay.Models;

namespace Jalmenex.LibraryGraphDisplay.ViewModels.Controls
{
	public class ToggleViewModel : TextVisualElementViewModel
	{
		private readonly BasePropertyElement _textOn;
		private readonly BasePropertyElement _textOff;
		private readonly BasePropertyElement _backgroundColor;
		private readonly BasePropertyElement _handleColor;
		private readonly BasePropertyElement _width;
		/// <summary>
		/// Outer radius per font size, for example 24 maps to 18.
		/// </summary>
		readonly Dictionary<byte, double> _outRadiusFromFontSize = new Dictionary<byte, double> { { 13, 10 }, { 24, 18 }, { 32, 24.5 } };

		public ToggleViewModel(VisualElementModel model) : base(model)
		{
			DecoratorTypes = new List<Type> { typeof(BorderAdorner), typeof(WidthResizingOnlyAdorner) };
			// The height is set from the font size before the other properties are read.
			_heightProp.Value = _heightFromFontSize[(byte)Convert.ChangeType(_fontSize.Value, typeof(byte))];
			_textOn = model.GetProperty("TextOn");
			_textOff = model.GetProperty("TextOff");
			_backgroundColor = model.GetProperty("BackgroundColor");
			_handleColor = model.GetProperty("HandleColor");
			_textOn.PropertyChanged += OnTextChanged;
			_width = model.GetProperty("Width");
			// Example: font 13 and a measured TextOff of 20 give 5 + 20 + 3×10 = 55.
			_minWidth = (ushort)(5 + WidthCalculation(TextOff) + 3 * _outRadiusFromFontSize[FontSize]);
		}

		#region Свойства, которые заполняются из XML

		public string TextOn
		{
			get
			{
				return _textOn.Value as string;
			}
		}

		public string TextOff
		{
			get
			{
				return _textOff.Value as string;
			}
		}

		public Brush BackgroundColor
		{
			get
			{
				if (_backgroundColor.Value is System.Drawing.Color)
				{
					//https://stackoverflow.com/questions/2610361/converting-from-system-drawing-color-to-system-windows-media-color/9363247
					var color = (System.Drawing.Color)_backgroundColor.Value;
					return new SolidColorBrush(System.Windows.Media.Color.FromRgb(color.R, color.G, color.B));
				}
				else
				{
					var backgroundColor = System.Drawing.Color.FromName((string)_backgroundColor.Value);
					return new SolidColorBrush(System.Windows.Media.Color.FromRgb(backgroundColor.R, backgroundColor.G, backgroundColor.B));
				}
			}
		}

		public Brush HandleColor
		{
			get
			{
				if (_handleColor.Value is System.Drawing.Color)
				{
					//https://stackoverflow.com/questions/2610361/converting-from-system-drawing-color-to-system-windows-media-color/9363247
					var color = (System.Drawing.Color)_handleColor.Value;
					return new SolidColorBrush(System.Windows.Media.Color.FromRgb(color.R, color.G, color.B));
				}
				else
				{
					var backgroundColor = System.Drawing.Color.FromName((string)_handleColor.Value);
					return new SolidColorBrush(System.Windows.Media.Color.FromRgb(backgroundColor.R, backgroundColor.G, backgroundColor.B));
				}
			}
		}

		public double KnobRadius
		{
			get
			{
				// The knob is 1.5 smaller than the outer radius; for example, font 24 gives 16.5.
				return _outRadiusFromFontSize[FontSize] - 1.5;
			}
		}

		public double OutRadius
		{
			get
			{
				return _outRadiusFromFontSize[FontSize];
			}
		}

		public double OutDiameter
		{
			get
			{
				return _outRadiusFromFontSize[FontSize] * 2;
			}
		}

		public Point LeftCenter
		{
			get
			{
				// Centre of the left end, one radius in from both edges; for example, font 24
				// gives (18, 18).
				return new Point(_outRadiusFromFontSize[FontSize], _outRadiusFromFontSize[FontSize]);
			}
		}

		public Point RightCenter
		{
			get
			{
				// The right centre is one radius in from the stored width. For example, width 100
				// with font 13 gives (90, 10).
				return new Point(Convert.ToInt32(_width.Value) - _outRadiusFromFontSize[FontSize], _outRadiusFromFontSize[FontSize]);
			}
		}

		#endregion Свойства, которые заполняются из XML

		protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			RaisePropertyChanged(e.PropertyName);
			if (e.PropertyName == "TextOn" || e.PropertyName == "TextOff")
			{
				_minWidth = (ushort)(5 + WidthCalculation(TextOff) + 3 * _outRadiusFromFontSize[FontSize]);
				// The width only grows here; a stored width already above the minimum is kept.
				if (Convert.ToUInt16(_width.Value) < _minWidth)
				{
					_width.Value = _minWidth;
				}
				RaisePropertyChanged(() => Width);
			}
			// A font size change alters the radius, height and minimum width, so every derived
			// drawing value is re-raised.
			if (e.PropertyName == "FontSize")
			{
				_minWidth = (ushort)(5 + WidthCalculation(TextOff) + 3 * _outRadiusFromFontSize[FontSize]);
				if (Convert.ToUInt16(_width.Value) < _minWidth)
				{
					_width.Value = _minWidth;
				}
				RaisePropertyChanged(() => Width);
				RaisePropertyChanged(() => Height);
				//отрисовка переключателя
				RaisePropertyChanged(() => KnobRadius);
				RaisePropertyChanged(() => OutRadius);
				RaisePropertyChanged(() => OutDiameter);
				RaisePropertyChanged(() => LeftCenter);
				RaisePropertyChanged(() => RightCenter);
			}
		}

		private void OnTextChanged(object obj, PropertyChangedEventArgs args)
		{
			// Same minimum-width rule, run when the TextOn property element reports a change.
			_minWidth = (ushort)(5 + WidthCalculation(TextOff) + 3 * _outRadiusFromFontSize[FontSize]);
			if (Convert.ToUInt16(_width.Value) < _minWidth)
			{
				_width.Value = _minWidth;
			}
			RaisePropertyChanged(() => Width);
		}
	}
}
