/*
 * Wraps a visual element model for a button and exposes its text and background colour as bindable
 * properties. It also keeps the button's top edge and height inside the screen height reported by
 * VisualizationAdapter. Text reads and writes the model's "Text" property element. BackgroundColor
 * builds a WPF brush from the "BackgroundColor" property element, whether that holds a
 * System.Drawing.Color or a colour name. Notifications coming from the base class are re-raised
 * under the same property name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using GalaSoft.MvvmLight.Command;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Controls.Adorners;
using Jalmenex.LibraryGraphDisplay.Controls.Base;
using Jalmenex.LibraryGraphDisplay.Enums;
using Jalmenex.LibraryGraphDisplay.Models;

namespace Jalmenex.LibraryGraphDisplay.ViewModels.Controls
{
	public class ButtonViewModel : TextVisualElementViewModel
	{
		private readonly BasePropertyElement _text;
		private readonly BasePropertyElement _background;

		public ButtonViewModel(VisualElementModel model) : base(model)
		{
			DecoratorTypes = new List<Type> { typeof(BorderAdorner), typeof(ResizingAdorner) };
			_text = model.GetProperty("Text");
			_background = model.GetProperty("BackgroundColor");
		}

		public override double CoordinateY
		{
			get
			{
				return _model.CoordinateY;
			}
			set
			{
				// Moves smaller than 0.001 are ignored, so no change notification is raised for
				// rounding-level differences.
				if (Math.Abs(CoordinateY - value) < 0.001)
				{
					return;
				}

				// Values below 0.0001, negatives included, snap to 0 so the button cannot sit
				// above the top edge.
				if (value < 0.0001)
				{
					_model.CoordinateY = 0;
				}
				else
				{
					// maxY is the lowest top coordinate that still keeps the bottom edge on
					// screen. For example, screen height 272 and height 40 give 232, so a request
					// of 250 is stored as 232. The ushort casts drop any fraction.
					var maxY = VisualizationAdapter.ScreenHeight - _model.Height;
					if (value > maxY)
					{
						_model.CoordinateY = (ushort)maxY;
					}
					else
					{
						_model.CoordinateY = (ushort)value;
					}
				}

				RaisePropertyChanged(() => CoordinateY);
			}
		}

		public override uint Height
		{
			get
			{
				return _model.Height;
			}
			set
			{
				if (Height == value)
				{
					return;
				}

				// Height is capped so that top plus height does not pass the screen bottom. For
				// example, at CoordinateY 200 on a 272-high screen, a request of 100 becomes 72.
				var maxHeight = VisualizationAdapter.ScreenHeight - (uint)_model.CoordinateY;
				if (value > maxHeight)
				{
					_model.Height = (ushort)maxHeight;
				}
				else
				{
					_model.Height = (ushort)value;
				}
				RaisePropertyChanged(() => Height);
			}
		}

		public string Text
		{
			get
			{
				return _text.Value as string;
			}
			set
			{
				if (this.Text == value)
				{
					return;
				}

				_text.Value = value;
				RaisePropertyChanged(() => this.Text);
			}
		}

		public Brush BackgroundColor
		{
			get
			{
				// The stored value is either a Color or a colour name. FromRgb keeps only the RGB
				// channels, so the resulting brush is always opaque.
				if (_background.Value is System.Drawing.Color)
				{
					//https://stackoverflow.com/questions/2610361/converting-from-system-drawing-color-to-system-windows-media-color/9363247
					var color = (System.Drawing.Color)_background.Value;
					return new SolidColorBrush(System.Windows.Media.Color.FromRgb(color.R, color.G, color.B));
				}
				else
				{
					// Color.FromName returns all-zero components for an unknown name, which gives
					// a black brush here.
					var backgroundColor = System.Drawing.Color.FromName((string)_background.Value);
					return new SolidColorBrush(System.Windows.Media.Color.FromRgb(backgroundColor.R, backgroundColor.G, backgroundColor.B));
				}
			}
		}

		protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			RaisePropertyChanged(e.PropertyName);
		}
	}
}
