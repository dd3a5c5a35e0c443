/*
 * Base view model for a control placed on the editor canvas. It holds a working copy of the
 * control's position and size, which the resize methods edit and UpdateModelSizes writes back to
 * the model. Any model property change reloads that copy and re-announces the view model's
 * properties, and a Name change is broadcast as a user-name message. The constructor creates the
 * view for the model, binds it to this instance and activates the recipient; deactivation detaches
 * from the model. Border, padding and read-only state come from optional model properties, with
 * theme values or false as fallback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Controls.Adorners;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Factories;
using Jalmenex.LibraryGraphDisplay.Messages;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor
{
	public class VisualControlViewModel : ObservableRecipient, IResizable, ISizable
	{
		/// <summary>
		/// Default minimum for width and height, enforced only by Resize and ResizeWidth when a
		/// request shrinks below it.
		/// </summary>
		protected const double MinControlSize = 20;
		private const ushort _aspectRatio = 0;
		protected readonly IReadOnlyThemeManager ThemeManager;
		protected readonly BasePropertyElement BorderThicknessProperty;

		private readonly BasePropertyElement _borderColor;
		private readonly BasePropertyElement _readOnlyProperty;

		public IEnumerable<Type> DecoratorTypes { get; protected set; } = new Type[] { typeof(BorderAdorner) };

		protected bool _isInEditMode;
		/// <summary>
		/// Working position and size. They differ from the model until UpdateModelSizes runs, and
		/// they are overwritten whenever the model raises PropertyChanged.
		/// </summary>
		protected double _currentX;
		protected double _currentY;
		protected double _currentWidth;
		protected double _currentHeight;

		private bool _isSelected;
		private bool _areDecoratorsVisible;
		private int _zIndex = Int32.MaxValue;

		public VisualControlViewModel(VisualControlModel model, IReadOnlyThemeManager themeManager)
		{
			this.Model = model;

			this._currentX = this.Model.CoordinateX;
			this._currentY = this.Model.CoordinateY;
			this._currentWidth = this.Model.Width;
			this._currentHeight = this.Model.Height;

			// The view is created for this model and bound to this view model once the theme manager
			// and the properties that its getters read are set.
			this.View = ViewFactory.CreateView(model);
			model.PropertyChanged += this.OnModelPropertyChanged;
			// These lookups may return null when the model lacks the property; BorderColor,
			// BorderThickness and IsReadOnly then fall back to theme values or false.
			this._readOnlyProperty = model.TryGetProperty("ReadOnly");
			this.BorderThicknessProperty = model.TryGetProperty("BorderThickness");
			this._borderColor = model.TryGetProperty("BorderColor");
			this.ThemeManager = themeManager;
			this.View.DataContext = this;

			// Activates the ObservableRecipient; setting IsActive to false later runs
			// OnDeactivated, which detaches the model handler.
			this.IsActive = true;
		}

		public string Name
		{
			get => this.Model.UserName;
			set => this.Model.UserName = value;
		}

		public virtual double MinHeight => MinControlSize;

		public virtual double MinWidth => MinControlSize;

		public virtual double CoordinateX
		{
			get => this._currentX;
			set
			{
				if (this.CoordinateX == value)
				{
					return;
				}

				// Negative positions are clamped to 0, so -5 becomes 0; this also applies when
				// Resize shifts X left.
				this._currentX = Math.Max(value, 0);
				this.OnPropertyChanged();
			}
		}

		public virtual double CoordinateY
		{
			get => this._currentY;
			set
			{
				if (this.CoordinateY == value)
				{
					return;
				}

				this._currentY = Math.Max(value, 0);
				this.OnPropertyChanged();
			}
		}

		public virtual double Height
		{
			get => this._currentHeight;
			set
			{
				if (this.Height == value)
				{
					return;
				}

				// Unlike the coordinates, width and height have no lower bound here; MinWidth and
				// MinHeight are enforced only by the resize methods.
				this._currentHeight = value;
				this.OnPropertyChanged();
			}
		}

		public virtual double Width
		{
			get => this._currentWidth;
			set
			{
				if (this.Width == value)
				{
					return;
				}

				this._currentWidth = value;
				this.OnPropertyChanged();
			}
		}

		public virtual bool IsInEditMode
		{
			get => this._isInEditMode;
			set
			{
				if (this._isInEditMode == value)
				{
					return;
				}

				this._isInEditMode = value;
				this.OnPropertyChanged();
			}
		}

		public ICommand DoubleClickCommand { get; protected set; }

		public virtual Color BorderColor
		{
			get
			{
				if (this._borderColor == null)
				{
					return this.ThemeManager.CurrentTheme.ControlBorderColor;
				}

				// The stored value must be a boxed long, which is converted to a media color.
				return ((long)this._borderColor.Value).ToMediaColor();
			}
		}

		public virtual Color ActiveColor => this.ThemeManager.CurrentTheme.ControlActiveColor;

		public virtual Thickness Padding => new(this.ThemeManager.CurrentTheme.Padding);

		public virtual int BorderThickness
		{
			get
			{
				if (this.BorderThicknessProperty == null)
				{
					return this.ThemeManager.CurrentTheme.ControlBorderWidth;
				}

				// Convert.ToInt32 accepts any convertible numeric value and rounds a fractional
				// one to the nearest integer.
				return Convert.ToInt32(this.BorderThicknessProperty.Value);
			}
		}

		public int ZIndex
		{
			get => this._zIndex;
			set
			{
				if (this._zIndex == value)
				{
					return;
				}

				this._zIndex = value;
				this.OnPropertyChanged();
			}
		}

		public Rect Dimension => new(this.CoordinateX, this.CoordinateY, this.Width, this.Height);

		public uint ScreenWidth => VisualizationAdapter.ScreenWidth;

		public uint ScreenHeight => VisualizationAdapter.ScreenHeight;

		public bool IsSelected
		{
			get => this._isSelected;
			set
			{
				// Deselecting also leaves edit mode. IsSelected itself raises no change
				// notification; only AreDecoratorsVisible does.
				if (!value)
					this.IsInEditMode = false;
				this._isSelected = value;
				this.AreDecoratorsVisible = value;
			}
		}

		public bool AreDecoratorsVisible
		{
			get => this._areDecoratorsVisible;
			private set
			{
				// Raises a notification on every set, even when the value is unchanged.
				this._areDecoratorsVisible = value;
				this.OnPropertyChanged(nameof(this.AreDecoratorsVisible));
			}
		}

		public UserControl View { get; }

		public VisualControlModel Model { get; }

		public bool IsReadOnly
		{
			get
			{
				if (this._readOnlyProperty == null)
				{
					return false;
				}

				// A missing property means editable, but a value that is not a bool counts as
				// read-only.
				return !(this._readOnlyProperty.Value is bool readOnly) || readOnly;
			}
		}

		public virtual void Resize(double x, double y, double width, double height)
		{
			// The whole request is ignored unless it has a positive size and lies inside the
			// screen. With ScreenWidth 800, x 700 and width 150, the right edge would be 850, so
			// nothing changes.
			bool areCoordinatesCorrect = x >= 0 && y >= 0 && width > 0 && height > 0
				&& width <= this.ScreenWidth - x && height <= this.ScreenHeight - y;
			if (!areCoordinatesCorrect)
			{
				return;
			}

			// A width below MinWidth is pinned only when it would shrink the control, and X then
			// moves left by the shortfall so the right edge stays put. Example: MinWidth 20, x
			// 100, width 15 gives Width 20 and X 95, so the right edge stays at 115.
			if (width < this.MinWidth && width < this.Width)
			{
				double widthDifference = this.MinWidth - width;

				this.Width = this.MinWidth;
				this.CoordinateX = x - widthDifference;
			}
			else
			{
				this.Width = width;
				this.CoordinateX = x;
			}

			if (height < this.MinHeight && height < this.Height)
			{
				double heightDifference = this.MinHeight - height;
				// With _aspectRatio at zero, the conditional yields MinHeight here and the
				// requested height in the else branch; Y shifts up by the shortfall just as X
				// does.
				this.Height = Math.Abs(_aspectRatio) > 0.01 ? 0 * this.Width : this.MinHeight;
				this.CoordinateY = y - heightDifference;
			}
			else
			{
				this.Height = Math.Abs(_aspectRatio) > 0.01 ? 0 * this.Width : height;
				this.CoordinateY = y;
			}
		}

		public void Resize(Rect rectangle)
		{
			this.Resize(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
		}

		public virtual void ResizeWidth(double x, uint width)
		{
			// width is unsigned, so only the left bound and the right screen edge are checked; the
			// height is left untouched.
			if (x < 0 || width > this.ScreenWidth - x)
			{
				return;
			}

			// Unlike Resize, this pins to MinWidth whenever the request is below it, whatever the
			// current width.
			if (width < this.MinWidth)
			{
				double widthDifference = this.MinWidth - width;

				this.Width = this.MinWidth;
				this.CoordinateX = x - widthDifference;
			}
			else
			{
				this.Width = width;
				this.CoordinateX = x;
			}
		}

		public virtual void UpdateModelSizes()
		{
			// The only path shown by which the working values reach the model.
			this.Model.Resize(this._currentX, this._currentY, this._currentWidth, this._currentHeight);
		}

		public void RaisePropertyChanged(string propertyName)
		{
			this.OnPropertyChanged(propertyName);
		}

		protected void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Reloading from the model discards any working size not yet saved with
			// UpdateModelSizes.
			this._currentX = this.Model.CoordinateX;
			this._currentY = this.Model.CoordinateY;
			this._currentWidth = this.Model.Width;
			this._currentHeight = this.Model.Height;

			this.OnPropertyChanged("");

			if (e.PropertyName == "Name")
			{
				// The broadcast carries the model's Id and Title.
				this.Messenger.Send(new ControlUserNameChangedMessage(this.Model.Id, this.Model.Title));
			}
		}

		protected override void OnDeactivated()
		{
			// The base unregisters this recipient's messenger handlers; the model subscription
			// made in the constructor is removed next.
			base.OnDeactivated();

			this.Model.PropertyChanged -= this.OnModelPropertyChanged;
		}

		protected BasePropertyElement GetProperty(string propertyName)
		{
			return this.Model.GetProperty(propertyName);
		}
	}
}
