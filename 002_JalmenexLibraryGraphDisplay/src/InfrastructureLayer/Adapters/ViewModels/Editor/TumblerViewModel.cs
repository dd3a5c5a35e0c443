/*
 * View model for a control drawn as a round thumb on a track, whose shape follows its orientation:
 * horizontal keeps width twice the height, vertical keeps height twice the width. Edits to the
 * Width and Height properties go to the proportional resize service with the current ratio and the
 * screen limit of the opposite side, and an orientation change swaps the two sides. Thumb margin,
 * diameter and corner radius derive from the shorter side and are re-announced after ResizeFigure
 * and after focus border messages. While ReadOnly is true, the background, thumb and border colors
 * are drawn at half opacity.
 */
using System;
using System.Windows;
using System.Windows.Media;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.LibraryGraphDisplay.Elements.Interfaces;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Interfaces;
using Jalmenex.LibraryGraphDisplay.Messages;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor
{
	public sealed class TumblerViewModel : VisualControlViewModel, IProportionalResizeControl
	{
		private const double DefaultOpacity = 1.0;
		/// <summary>
		/// Opacity factor passed to the alpha service for all three colors while ReadOnly is true;
		/// DefaultOpacity is used otherwise.
		/// </summary>
		private const double DisabledAlphaFactor = 0.5;

		private readonly BasePropertyElement _borderColor;

		private readonly BasePropertyElement _widthProperty;
		private readonly BasePropertyElement _heightProperty;
		private readonly BasePropertyElement _readOnlyProperty;
		private readonly BasePropertyElement _colorFalseProperty;
		private readonly BasePropertyElement _tumblerColorFalseProperty;
		private readonly BasePropertyElement _controlOrientationProperty;
		private readonly BasePropertyElement _coordinateXProperty;
		private readonly BasePropertyElement _coordinateYProperty;

		private readonly VisualControlModel _visualControlModel;

		private readonly ChangeAlphaChannelService _changeAlphaChannelService;
		private readonly IVariableSelector _variableSelector;
		private readonly IProportionalResizeControlService _proportionalResizeControlService;

		public TumblerViewModel(VisualControlModel model, IReadOnlyThemeManager themeManager,
			IVariableSelector variableSelector, ChangeAlphaChannelService changeAlphaChannelService,
			IProportionalResizeControlService proportionalResizeControlService)
			: base(model, themeManager)
		{
			// These properties are later cast or subscribed without null checks, so the model must
			// define Width, Height, ReadOnly, ColorFalse, TumblerColorFalse and
			// ControlOrientation.
			this._widthProperty = this.GetProperty("Width");
			this._heightProperty = this.GetProperty("Height");
			this._readOnlyProperty = this.GetProperty("ReadOnly");
			this._colorFalseProperty = this.GetProperty("ColorFalse");
			this._borderColor = model.GetProperty("BorderColor");
			this._tumblerColorFalseProperty = this.GetProperty("TumblerColorFalse");
			this._controlOrientationProperty = GetProperty("ControlOrientation");
			this._coordinateXProperty = model.GetProperty("CoordinateX");
			this._coordinateYProperty = model.GetProperty("CoordinateY");

			this._visualControlModel = model;
			this._variableSelector = variableSelector;
			this._changeAlphaChannelService = changeAlphaChannelService;
			this._proportionalResizeControlService = proportionalResizeControlService;

			// Attaches the size and orientation handlers and sets DoubleClickCommand;
			// OnDeactivated removes the handlers again.
			this.SubscribeToPropertyChanges();
			// ThumbMargin reads the theme's selected border width, so a focus border change must
			// re-announce margin and diameter; this instance is the recipient, which the
			// ObservableRecipient base unregisters on deactivation.
			Messenger.Register<FocusBorderThicknessChangedMessage>(this, (recipient, message) =>
			{
				this.OnPropertyChanged(nameof(this.ThumbMargin));
				this.OnPropertyChanged(nameof(this.ThumbDiameter));
			});
		}

		/// <summary>
		/// Half the shorter side, truncated to a whole number: a horizontal 80x40 control gives 20,
		/// which fully rounds its ends.
		/// </summary>
		public long CornerRadius => (long)(this.DimensionForCalculation / 2);

		/// <summary>
		/// One tenth of the shorter side plus the larger of the control's border and the theme's
		/// selected border width. Example: side 40, border 2, selected width 3 gives 4 + 3 = 7.
		/// </summary>
		public double ThumbMargin => this.DimensionForCalculation / 10 + Math.Max(this.BorderThickness, this.ThemeManager.CurrentTheme.ControlSelectedBorderWidth);

		/// <summary>
		/// Subtracts the margin from both ends of the shorter side: side 40 and margin 7 give a
		/// diameter of 26.
		/// </summary>
		public double ThumbDiameter => this.DimensionForCalculation - (2 * this.ThumbMargin);

		/// <summary>
		/// Horizontal puts the thumb at the left, centered vertically; vertical puts it at the
		/// bottom, centered horizontally.
		/// </summary>
		public VerticalAlignment ThumbVerticalAlignment => this.IsHorizontal ? VerticalAlignment.Center : VerticalAlignment.Bottom;

		public HorizontalAlignment ThumbHorizontalAlignment => this.IsHorizontal ? HorizontalAlignment.Left : HorizontalAlignment.Center;

		/// <summary>
		/// These getters unbox the stored value as long, so the color properties must hold a boxed
		/// long.
		/// </summary>
		public Color Background => this.GetColorWithAlphaIfReadOnly((long)this._colorFalseProperty.Value);

		public Color BackgroundTumbler => this.GetColorWithAlphaIfReadOnly((long)this._tumblerColorFalseProperty.Value);

		public override Color BorderColor => this.GetColorWithAlphaIfReadOnly((long)this._borderColor.Value);

		private Color GetColorWithAlphaIfReadOnly(long color)
		{
			return this.ToColorWithOptionalOpacity(color, (bool)this._readOnlyProperty.Value ? DisabledAlphaFactor : DefaultOpacity);
		}

		/// <summary>
		/// Swapping keeps the side ratio valid for the new orientation: a horizontal 80x40 becomes
		/// 40x80, which matches the 0.5 ratio of vertical. The alignment bindings are then
		/// refreshed.
		/// </summary>
		private void OnControlOrientationChanged(object sender, PropertyValueEventArgs e)
		{
			this.SwapWidthAndHeight();
			this.OnPropertyChanged(nameof(this.ThumbHorizontalAlignment));
			this.OnPropertyChanged(nameof(this.ThumbVerticalAlignment));
		}

		private void SubscribeToPropertyChanges()
		{
			this._widthProperty.ValueChanged += this.OnWidthValueChanged;
			this._heightProperty.ValueChanged += this.OnHeightValueChanged;
			this._controlOrientationProperty.ValueChanged += this.OnControlOrientationChanged;
			this.DoubleClickCommand = new RelayCommand(this.OnDoubleSelectVariableClick);
		}

		private void OnDoubleSelectVariableClick()
		{
			// Only a variable property that is a BasePropertyElement can be edited; otherwise the
			// double click does nothing. The current value is passed as IVariable, or null if it
			// is another type, and the selector's result replaces it.
			var prop = this._visualControlModel.Variable() as BasePropertyElement;
			if (prop == null)
			{
				return;
			}

			var result = VariablePropertyEditor.SelectVariable(prop.Value as IVariable, prop, this._visualControlModel, this._variableSelector);
			prop.Value = result;
		}

		/// <summary>
		/// The tuple assignment reads both old values before writing either one, so no temporary is
		/// needed.
		/// </summary>
		private void SwapWidthAndHeight()
		{
			(this._widthProperty.Value, this._heightProperty.Value) = (this._heightProperty.Value, this._widthProperty.Value);
		}

		private bool IsHorizontal => this.IsHorizontalOrientation;

		/// <summary>
		/// Height when horizontal and width when vertical; with the enforced 2:1 or 1:2 ratio, this
		/// is the shorter side.
		/// </summary>
		private double DimensionForCalculation => this.IsHorizontal ? this.Height : this.Width;

		/// <summary>
		/// Detaches the three value handlers so the property elements stop calling into this
		/// instance; base.OnDeactivated then detaches the model and messenger subscriptions.
		/// </summary>
		protected override void OnDeactivated()
		{
			this._widthProperty.ValueChanged -= this.OnWidthValueChanged;
			this._heightProperty.ValueChanged -= this.OnHeightValueChanged;
			this._controlOrientationProperty.ValueChanged -= this.OnControlOrientationChanged;

			base.OnDeactivated();
		}

		/// <summary>
		/// The minimums follow the same 2:1 rule: horizontal is at least 40x20 and vertical at
		/// least 20x40.
		/// </summary>
		public override double MinWidth => this.IsHorizontal ? MinControlSize * 2 : MinControlSize;

		public override double MinHeight => this.IsHorizontal ? MinControlSize : MinControlSize * 2;

		/// <summary>
		/// Implementation of <see cref="IProportionalResizeControl.MaxWidth"/>.
		/// </summary>
		public uint MaxWidth => VisualizationAdapter.ScreenWidth;

		/// <summary>
		/// Implementation of <see cref="IProportionalResizeControl.MaxHeight"/>.
		/// </summary>
		public uint MaxHeight => VisualizationAdapter.ScreenHeight;

		/// <summary>
		/// Implementation of <see cref="IProportionalResizeControl.WidthToHeightRatio"/>.
		/// </summary>
		public double WidthToHeightRatio => this.IsHorizontalOrientation ? 2 : 0.5;

		/// <summary>
		/// Implementation of <see cref="IProportionalResizeControl.ResizeFigure"/>.
		/// </summary>
		public void ResizeFigure(double x, double y, double width, double height)
		{
			// The coordinate setters clamp negative values to zero. Thumb geometry derives from
			// Width and Height, so it is re-announced after them; alignment is not, since
			// orientation is unchanged here.
			this.CoordinateX = x;
			this.CoordinateY = y;
			this.Width = width;
			this.Height = height;

			this.OnPropertyChanged(nameof(this.ThumbMargin));
			this.OnPropertyChanged(nameof(this.CornerRadius));
			this.OnPropertyChanged(nameof(this.ThumbDiameter));
		}

		private Color ToColorWithOptionalOpacity(long color, double opacity)
		{
			return this._changeAlphaChannelService.ChangeAlphaChannel(color, opacity);
		}

		private bool IsHorizontalOrientation
		{
			get
			{
				// Any value other than ControlOrientation.Horizontal, including null or a value of
				// another type, counts as vertical.
				object controlOrientation = this._controlOrientationProperty.Value;
				return controlOrientation is ControlOrientation orientation && orientation == ControlOrientation.Horizontal;
			}
		}

		private void OnWidthValueChanged(object sender, PropertyValueEventArgs e)
		{
			// Width edits pass MaxHeight, the limit of the opposite side; the height handler below
			// mirrors this and passes MaxWidth.
			this._proportionalResizeControlService.ResizeProportionalWidth(
				this._widthProperty, this._heightProperty, this._coordinateXProperty, this._coordinateYProperty,
				this.WidthToHeightRatio, this.MaxHeight);
		}

		private void OnHeightValueChanged(object sender, PropertyValueEventArgs e)
		{
			this._proportionalResizeControlService.ResizeProportionalHeight(
				this._heightProperty, this._widthProperty, this._coordinateXProperty, this._coordinateYProperty,
				this.WidthToHeightRatio, this.MaxWidth);
		}
	}
}
