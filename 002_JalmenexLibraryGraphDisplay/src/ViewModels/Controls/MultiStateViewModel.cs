/*
 * Presents a multi-state indicator element with four colour properties: a background and three
 * state colours, each read from its own property element of the model. Every colour accepts either
 * a System.Drawing.Color or a colour name. Each one is converted through its RGB channels only, so
 * alpha is dropped and the brush is opaque. A new brush is built on every read. The constructor
 * registers border and uniform-resizing adorner types, and View returns the base class's _view.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Media;
using GalaSoft.MvvmLight.Command;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Controls.Adorners;
using Jalmenex.LibraryGraphDisplay.Controls.Base;
using Jalmenex.LibraryGraphDisplay.Enums;
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.ViewModels.Controls
{
	public class MultiStateViewModel : VisualElementViewModel
	{
		private readonly VisualElementModel _multiStateModel;
		private readonly BasePropertyElement _background;
		private readonly BasePropertyElement _firstStateColor;
		private readonly BasePropertyElement _secondStateColor;
		private readonly BasePropertyElement _thirdStateColor;

		public MultiStateViewModel(VisualElementModel model) : base(model)
		{
			_multiStateModel = model;
			DecoratorTypes = new List<System.Type> { typeof(BorderAdorner), typeof(UniformResizingAdorner) };
			_background = model.GetProperty("BackgroundColor");
			_firstStateColor = model.GetProperty("FirstStateColor");
			_secondStateColor = model.GetProperty("SecondStateColor");
			_thirdStateColor = model.GetProperty("ThirdStateColor");
			var assemblyFullPath = Assembly.GetExecutingAssembly().CodeBase;
			var directory = Path.GetDirectoryName(assemblyFullPath);
		}

		public Brush BackgroundColor
		{
			get
			{
				// A Color value is copied channel by channel into a WPF colour.
				if (_background.Value is System.Drawing.Color)
				{
					//https://stackoverflow.com/questions/2610361/converting-from-system-drawing-color-to-system-windows-media-color/9363247
					var color = (System.Drawing.Color)_background.Value;
					return new SolidColorBrush(System.Windows.Media.Color.FromRgb(color.R, color.G, color.B));
				}
				else
				{
					// Any other value is cast to string. An unknown name yields all-zero
					// components, which gives a black brush.
					var backgroundColor = System.Drawing.Color.FromName((string)_background.Value);
					return new SolidColorBrush(System.Windows.Media.Color.FromRgb(backgroundColor.R, backgroundColor.G, backgroundColor.B));
				}
			}
		}

		public Brush FirstStateColor
		{
			get
			{
				// Same conversion as BackgroundColor, applied to the first state's property
				// element.
				if (_firstStateColor.Value is System.Drawing.Color)
				{
					var color = (System.Drawing.Color)_firstStateColor.Value;
					return new SolidColorBrush(System.Windows.Media.Color.FromRgb(color.R, color.G, color.B));
				}
				else
				{
					// A colour name that Color.FromName does not know gives black.
					var backgroundColor = System.Drawing.Color.FromName((string)_firstStateColor.Value);
					return new SolidColorBrush(System.Windows.Media.Color.FromRgb(backgroundColor.R, backgroundColor.G, backgroundColor.B));
				}
			}
		}

		public Brush SecondStateColor
		{
			get
			{
				// Same conversion, applied to the second state's property element.
				if (_secondStateColor.Value is System.Drawing.Color)
				{
					var color = (System.Drawing.Color)_secondStateColor.Value;
					return new SolidColorBrush(System.Windows.Media.Color.FromRgb(color.R, color.G, color.B));
				}
				else
				{
					// A colour name that Color.FromName does not know gives black.
					var backgroundColor = System.Drawing.Color.FromName((string)_secondStateColor.Value);
					return new SolidColorBrush(System.Windows.Media.Color.FromRgb(backgroundColor.R, backgroundColor.G, backgroundColor.B));
				}
			}
		}

		public Brush ThirdStateColor
		{
			get
			{
				// Same conversion, applied to the third state's property element.
				if (_thirdStateColor.Value is System.Drawing.Color)
				{
					var color = (System.Drawing.Color)_thirdStateColor.Value;
					return new SolidColorBrush(System.Windows.Media.Color.FromRgb(color.R, color.G, color.B));
				}
				else
				{
					// A colour name that Color.FromName does not know gives black.
					var backgroundColor = System.Drawing.Color.FromName((string)_thirdStateColor.Value);
					return new SolidColorBrush(System.Windows.Media.Color.FromRgb(backgroundColor.R, backgroundColor.G, backgroundColor.B));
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
	}
}
