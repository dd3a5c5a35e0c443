/*
 * Keeps a slider element in proportion. Height is capped by the screen bottom and by half the
 * width. Width is capped by the screen's right edge and raised to at least twice the height.
 * Resize is ignored unless the width is strictly more than twice the height. RadiusSmall and
 * TrackHeight are a quarter and a half of the height, and they are re-raised whenever the height
 * changes. Three colour properties become opaque brushes from a Color or a colour name. Both size
 * setters use the tempValue field as scratch space.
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
	public class SliderViewModel : VisualElementViewModel
	{
		private readonly VisualElementModel _sliderModel;

		private readonly BasePropertyElement _backgroundFullColor;
		private readonly BasePropertyElement _backgroundFreeColor;
		private readonly BasePropertyElement _handleColor;

		private double tempValue;

		public SliderViewModel(VisualElementModel model) : base(model)
		{
			_sliderModel = model;
			DecoratorTypes = new List<Type> { typeof(BorderAdorner), typeof(ResizingAdorner) };
			_backgroundFullColor = model.GetProperty("BackgroundFullColor");
			_backgroundFreeColor = model.GetProperty("BackgroundFreeColor");
			_handleColor = model.GetProperty("HandleColor");
			//пересчить, чтобы влезали 3 кружка на расчетной высоте
			_minWidth = (ushort)(_sliderModel.Height * 3.5);
		}

		public override uint Height
		{
			get
			{
				return _sliderModel.Height;
			}
			set
			{
				if (Height == value)
				{
					return;
				}
				// The first cap keeps the bottom edge on screen, measured from the current top.
				var maxHeight = VisualizationAdapter.ScreenHeight - (uint)CoordinateY;

				if (value > maxHeight)
				{
					tempValue = maxHeight;
				}
				else
				{
					tempValue = value;
				}

				// The second cap holds the height at half the width. For example, with Width 100,
				// a request of 60 is stored as 50.
				if (tempValue - (0.5 * Width) > 0.001)
				{
					tempValue = 0.5 * Width;
				}

				_sliderModel.Height = (ushort)tempValue;
				RaisePropertyChanged(() => Height);
				RaisePropertyChanged(() => RadiusSmall);
				RaisePropertyChanged(() => TrackHeight);


			}
		}

		public override uint Width
		{
			get
			{
				return _sliderModel.Width;
			}
			set
			{
				if (Width == value)
				{
					return;
				}
				var maxWidth = VisualizationAdapter.ScreenWidth - (uint)CoordinateX;

				// The right edge of the screen limits the width first.
				tempValue = value > maxWidth ? (ushort)maxWidth : (ushort)value;

				// Widths at or below twice the height are raised to exactly twice the height. For
				// example, with Height 30, a request of 50 becomes 60.
				if (tempValue - (2 * Height) < 0.001)
				{
					tempValue = 2 * Height;
				}

				_sliderModel.Width = (ushort)tempValue;

				RaisePropertyChanged(() => Width);
			}
		}

		public double RadiusSmall
		{
			get
			{
				// Quarter of the height; for example, Height 40 gives 10.
				return Height / 4.0;
			}
		}

		public double TrackHeight
		{
			get
			{
				// Half of the height; for example, Height 40 gives 20.
				return Height / 2.0;
			}
		}

		public Brush BackgroundFullColor
		{
			get
			{
				// A Color value keeps its RGB channels and drops alpha.
				if (_backgroundFullColor.Value is System.Drawing.Color)
				{
					//https://stackoverflow.com/questions/2610361/converting-from-system-drawing-color-to-system-windows-media-color/9363247
					var color = (System.Drawing.Color)_backgroundFullColor.Value;
					return new SolidColorBrush(System.Windows.Media.Color.FromRgb(color.R, color.G, color.B));
				}
				else
				{
					// An unknown colour name gives black.
					var backgroundFullColor = System.Drawing.Color.FromName((string)_backgroundFullColor.Value);
					return new SolidColorBrush(System.Windows.Media.Color.FromRgb(backgroundFullColor.R, backgroundFullColor.G, backgroundFullColor.B));
				}
			}
		}

		public Brush BackgroundFreeColor
		{
			get
			{
				// A Color value keeps its RGB channels and drops alpha.
				if (_backgroundFreeColor.Value is System.Drawing.Color)
				{
					//https://stackoverflow.com/questions/2610361/converting-from-system-drawing-color-to-system-windows-media-color/9363247
					var color = (System.Drawing.Color)_backgroundFreeColor.Value;
					return new SolidColorBrush(System.Windows.Media.Color.FromRgb(color.R, color.G, color.B));
				}
				else
				{
					// An unknown colour name gives black.
					var backgroundFreeColor = System.Drawing.Color.FromName((string)_backgroundFreeColor.Value);
					return new SolidColorBrush(System.Windows.Media.Color.FromRgb(backgroundFreeColor.R, backgroundFreeColor.G, backgroundFreeColor.B));
				}
			}
		}

		public Brush HandleColor
		{
			get
			{
				// A Color value keeps its RGB channels and drops alpha.
				if (_handleColor.Value is System.Drawing.Color)
				{
					//https://stackoverflow.com/questions/2610361/converting-from-system-drawing-color-to-system-windows-media-color/9363247
					var color = (System.Drawing.Color)_handleColor.Value;
					return new SolidColorBrush(System.Windows.Media.Color.FromRgb(color.R, color.G, color.B));
				}
				else
				{
					// An unknown colour name gives black.
					var handleColor = System.Drawing.Color.FromName((string)_handleColor.Value);
					return new SolidColorBrush(System.Windows.Media.Color.FromRgb(handleColor.R, handleColor.G, handleColor.B));
				}
			}
		}

		public override System.Windows.Controls.UserControl View
		{
			get
			{
				return _view;
			}
		}

		/// <summary>
		/// For example, height 40 with width 80 is rejected, while width 81 passes. A rejected
		/// resize leaves both position and size unchanged.
		/// </summary>
		public override void Resize(double coordinateX, double coordinateY, uint height, uint width)
		{
			// редактирование фиксированного воспроизводит слайдер с пустым фоном
			// неуместного размера
			// перекрывает чтобы нельзя было сделать слайдер кривым
			if (width - (2.0 * height) > 0.001)
			{
				base.Resize(coordinateX, coordinateY, height, width);
			}
		}

		protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			RaisePropertyChanged(e.PropertyName);
			// A height change also moves the derived radius and track height, so they are
			// re-raised with it.
			if (e.PropertyName == "Height")
			{
				RaisePropertyChanged(() => Height);
				RaisePropertyChanged(() => RadiusSmall);
				RaisePropertyChanged(() => TrackHeight);
			}
			else if (e.PropertyName == "Width")
			{
				RaisePropertyChanged(() => Width);
			}
		}
	}
}
