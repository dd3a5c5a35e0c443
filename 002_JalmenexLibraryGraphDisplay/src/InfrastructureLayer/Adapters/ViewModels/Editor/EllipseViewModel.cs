/*
 * Wraps a visual control model as an editable ellipse shape: a full ellipse, a sector, or any
 * other ellipse type. It reads the model's width, height, name, fill, two colours, ellipse type,
 * thickness and ellipse data as property elements. It subscribes to their change events in the
 * constructor and removes every one of those subscriptions in OnDeactivated. Changes to type, size
 * or angles raise PropertyChanged for the sector geometry members (centre, radii, arc points,
 * large-arc flag) that the canvas binds to. The fill flag and the colour handlers keep both
 * colours' alpha channels consistent with whether the shape is filled.
 */
using System.ComponentModel;
using System.Windows.Media;
using CommunityToolkit.Mvvm.Input;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Point = System.Windows.Point;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters;
using static Jalmenex.LibraryGraphDisplay.Converters.ColorsConverter;
using Jalmenex.General;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors;
using Jalmenex.LibraryGraphDisplay.Messages;
using System;
using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using Convert = System.Convert;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor
{
	/// <summary>
	/// The ellipse type is mirrored into Ellipse.Type at construction and on every type change,
	/// because IsSector and IsWidthEqualHeight read from Ellipse, not from the property.
	/// </summary>
	public class EllipseViewModel : VisualControlViewModel
	{
		protected readonly IVariableSelector VariableSelector;

		/// <summary>
		/// Start and end angles a shape gets when its type is switched to Sector; they are cast to
		/// ushort when stored.
		/// </summary>
		private const double DefaultBeginAngle = 0d;
		private const double DefaultEndAngle = 315d;

		/// <summary>
		/// Receives the raw width and height change events, which are wired in the constructor
		/// rather than handled here.
		/// </summary>
		protected readonly EqualResizeControlPresenter _presenter;

		// BasePropertyElements
		protected readonly BasePropertyElement WidthProperty;
		protected readonly BasePropertyElement HeightProperty;
		protected readonly ChangeAlphaChannelService AlphaChannelService;
		protected readonly SectorHelperService SectorHelperService;

		protected readonly BasePropertyElement NameProperty;
		protected readonly BasePropertyElement IsFilledProperty;
		protected readonly BasePropertyElement ColorTrueProperty;
		protected readonly BasePropertyElement ColorFalseProperty;
		protected readonly BasePropertyElement EllipseTypeProperty;
		protected readonly BasePropertyElement ShapeThicknessProperty;
		/// <summary>
		/// Holds the EllipseData object whose type and sector angles this view model mutates
		/// directly.
		/// </summary>
		private protected readonly PropertyEllipse EllipseDataProperty;

		public EllipseData Ellipse => EllipseDataProperty.Ellipse;

		/// <summary>
		/// True for the Ellipse and Sector types and false for every other type, so only those two
		/// are kept equal in width and height.
		/// </summary>
		public virtual bool IsWidthEqualHeight => Ellipse.Type switch
		{
			EllipseType.Ellipse => true,
			EllipseType.Sector => true,
			_ => false
		};

		public bool IsSector => Ellipse.IsSector;

		/// <summary>
		/// Событие, возникающее когда изменяется тип эллипса
		/// </summary>
		public event EventHandler EllipseTypeChanged;
		/// <summary>
		/// Событие, возникающее когда изменяется угол эллипса
		/// </summary>
		public event EventHandler EllipseAngleChanged;

		/// <summary>
		/// Properties are looked up by model member name, so a renamed model member breaks these
		/// lookups.
		/// </summary>
		public EllipseViewModel(VisualControlModel model,
								EqualResizeControlPresenter presenter,
								IReadOnlyThemeManager themeManager,
								IVariableSelector variableSelector,
								ChangeAlphaChannelService changeAlphaChannelService,
								SectorHelperService sectorHelperService) : base(model, themeManager)
		{
			WidthProperty = GetProperty(nameof(VisualControlModel.Width));
			HeightProperty = GetProperty(nameof(VisualControlModel.Height));
			NameProperty = GetProperty(nameof(VisualControlModel.Name));
			IsFilledProperty = GetProperty(nameof(VisualControlModel.IsFilled));
			ColorTrueProperty = GetProperty(nameof(VisualControlModel.Color));
			ColorFalseProperty = GetProperty(nameof(VisualControlModel.ColorFalse));
			EllipseTypeProperty = GetProperty(nameof(VisualControlModel.EllipseType));
			ShapeThicknessProperty = GetProperty(nameof(VisualControlModel.ShapeThickness));
			EllipseDataProperty = model.GetProperty<PropertyEllipse>(nameof(VisualControlModel.EllipseData));

			_presenter = presenter;
			VariableSelector = variableSelector;
			AlphaChannelService = changeAlphaChannelService;
			SectorHelperService = sectorHelperService;

			// Every handler attached here is detached in OnDeactivated in the same pairing; a new
			// subscription needs a matching removal there.
			EllipseDataProperty.ValueChanged += OnEllipseDataChanged;
			IsFilledProperty.ValueChanged += OnIsFilledChanged;
			ColorFalseProperty.ValueChanged += OnColorFalseValueChanged;
			ColorTrueProperty.ValueChanged += OnColorTrueValueChanged;
			EllipseTypeProperty.ValueChanged += OnEllipseTypeChanged;
			WidthProperty.ValueChanged += _presenter.OnWidthValueChanged;
			HeightProperty.ValueChanged += _presenter.OnHeightValueChanged;

			// Syncs the data object's type with the stored property before anything reads
			// IsSector.
			Ellipse.Type = (EllipseType) EllipseTypeProperty.Value!;
			DoubleClickCommand = new RelayCommand(OnDoubleSelectVariableClick);

			// Runs last so the type is already known when a default name is replaced.
			ChangeNameIfDefault();
		}

		/// <summary>
		/// Leaves a name the user has changed alone and only swaps the default name for the type's
		/// display name.
		/// </summary>
		protected virtual void ChangeNameIfDefault()
		{
			if (NameProperty.Value != NameProperty.DefaultValue)
				return;

			var ellipseType = (EllipseType) EllipseTypeProperty.Value!;
			NameProperty.SetValue(ellipseType.ToDisplayName(), true, true);
		}

		public override double Width
		{
			get => base.Width;
			set
			{
				base.Width = value;
				NotifySectorPropertiesChanged();
			}
		}

		public override double Height
		{
			get => base.Height;
			set
			{
				base.Height = value;
				NotifySectorPropertiesChanged();
			}
		}

		#region ActionsOnValueChange

		/// <summary>
		/// Действие при изменении свойства эллипса
		/// </summary>
		protected virtual void OnEllipseDataChanged(object? sender, PropertyValueEventArgs e)
		{
			// The event is raised for any change to the ellipse data, not only for angle changes,
			// and the message sent is NestedPropertyChanged(false).
			EllipseAngleChanged?.Invoke(this, e);
			Messenger.Send(new NestedPropertyChanged(false));
		}

		/// <summary>
		/// Действие при изменении свойства типа эллипса
		/// </summary>
		protected virtual void OnEllipseTypeChanged(object? sender, PropertyValueEventArgs e)
		{
			// Unlike ChangeNameIfDefault, this handler always overwrites the name with the new
			// type's display name, even a custom one.
			var type = (EllipseType) EllipseTypeProperty.Value!;
			Ellipse.Type = type;

			// Switching to Sector resets the angles to 0 and 315, so a previous sector's angles
			// are lost.
			if (Ellipse.Type == EllipseType.Sector)
			{
				Ellipse.SectorBeginAngle = (ushort) DefaultBeginAngle;
				Ellipse.SectorEndAngle = (ushort) DefaultEndAngle;
				NotifySectorPropertiesChanged();
			}

			// IsSector is raised before EllipseTypeChanged, so listeners to the event already see
			// the new sector state.
			NameProperty.SetValue(type.ToDisplayName(), true, true);
			OnPropertyChanged(nameof(IsSector));
			NotifyEllipseTypeChanged(this, e);
		}

		protected void NotifyEllipseTypeChanged(object? sender, PropertyValueEventArgs e) 
			=> EllipseTypeChanged?.Invoke(this, e);

		/// <summary>
		/// Действие при изменении свойства заполнения эллипса
		/// </summary>
		private void OnIsFilledChanged(object? sender, PropertyValueEventArgs e)
		{
			// Rewrites both colours: filled pushes their alpha to the maximum, unfilled to the
			// minimum, through the alpha channel service.
			var isFilled = (bool) IsFilledProperty.Value!;

			void ChangeColorAlphaChannel(BasePropertyElement colorProperty)
			{
				long color = (long) colorProperty.Value!;
				colorProperty.Value = isFilled ? AlphaChannelService.ChangeAlphaChannelToMax(color) 
											   : AlphaChannelService.ChangeAlphaChannelToMin(color);
			}

			// Each assignment raises that colour's own ValueChanged, which runs
			// SetAlphaChannelToZeroIfNoFill against the new fill state.
			ChangeColorAlphaChannel(ColorFalseProperty);
			ChangeColorAlphaChannel(ColorTrueProperty);
		}

		private void OnColorFalseValueChanged(object? sender, PropertyValueEventArgs e)
			=> SetAlphaChannelToZeroIfNoFill(ColorFalseProperty);

		private void OnColorTrueValueChanged(object? sender, PropertyValueEventArgs e)
			=> SetAlphaChannelToZeroIfNoFill(ColorTrueProperty);

		/// <summary>
		/// Stops an unfilled shape from getting a visible colour when a colour is picked later.
		/// </summary>
		private void SetAlphaChannelToZeroIfNoFill(BasePropertyElement colorProperty)
		{
			var color = (long) colorProperty.Value!;
			// Writes only when the service reports a non-empty alpha, so a colour already at the
			// minimum is not reassigned.
			if (!(bool) IsFilledProperty.Value! && AlphaChannelService.IsAlphaChannelNotEmpty(color))
				colorProperty.Value = AlphaChannelService.ChangeAlphaChannelToMin(color);
		}

		/// <summary>
		/// Действие при двойном выделении переменной
		/// </summary>
		protected virtual void OnDoubleSelectVariableClick()
		{
			// Does nothing when the model has no variable property element; the current value is
			// passed as null if it is not an IVariable.
			if (Model.Variable() is not BasePropertyElement targetProperty)
				return;

			var variable = VariablePropertyEditor.SelectVariable(targetProperty.Value as IVariable,
																targetProperty,
																Model,
																VariableSelector);
			targetProperty.Value = variable;
		}

		#endregion

		/// <summary>
		/// Reports ColorFalse, not Color, as the shape's active colour.
		/// </summary>
		public override System.Windows.Media.Color ActiveColor 
			=> ((long) ColorFalseProperty.Value!).ToMediaColor();

		/// <summary>
		/// Convert.ToInt32 rounds a fractional stored value to the nearest integer, with ties to
		/// even, so 2.5 becomes 2.
		/// </summary>
		public int ShapeThickness => Convert.ToInt32(ShapeThicknessProperty.Value);

		/// <summary>
		/// The cast to ushort drops the fraction, so 44.9 is stored as 44.
		/// </summary>
		public virtual void SetStartAngle(double angle)
		{
			Ellipse.SectorBeginAngle = (ushort) angle;
			NotifySectorPropertiesChanged();
		}

		public virtual void SetEndAngle(double angle)
		{
			Ellipse.SectorEndAngle = (ushort) angle;
			NotifySectorPropertiesChanged();
		}

		/// <summary>
		/// Call this before a drag of the angles and NotifyAngleChangingFinished after it, so the
		/// stored state and the nested change notification bracket the whole edit.
		/// </summary>
		public void NotifyAngleChangingStarted() => EllipseDataProperty.StoreCurrentState();

		public void NotifyAngleChangingFinished() => EllipseDataProperty.NotifyNestedPropertyChanged();

		/// <summary>
		/// Does nothing for non-sector shapes, because only sectors bind to the arc members.
		/// </summary>
		protected void NotifySectorPropertiesChanged()
		{
			if (!IsSector) return;

			OnPropertyChanged(nameof(EllipseCenter));
			OnPropertyChanged(nameof(ArcSize));
			OnPropertyChanged(nameof(ArcStartPoint));
			OnPropertyChanged(nameof(ArcEndPoint));
			OnPropertyChanged(nameof(IsLargeArc));
		}

		// Используется при отрисовке Path на канвасе
		public int SectorThickness => ShapeThickness * 2;
		/// <summary>
		/// Centre in the control's own coordinates; a 100 by 60 control gives (50, 30).
		/// </summary>
		public virtual Point EllipseCenter => new(RadiusX, RadiusY);
		public double RadiusX => Width / 2;
		public double RadiusY => Height / 2;
		public virtual Size ArcSize => new(RadiusX, RadiusY);

		/// <summary>
		/// Arc end points are computed by the sector helper from the angle and the full width and
		/// height.
		/// </summary>
		public virtual Point ArcStartPoint => SectorHelperService.GetPointOnEllipseByAngle(
																Ellipse.SectorBeginAngle, Width, Height);
		public virtual Point ArcEndPoint => SectorHelperService.GetPointOnEllipseByAngle(
																Ellipse.SectorEndAngle, Width, Height);

		/// <summary>
		/// Gives the large-arc flag needed when a sector's arc is drawn as a path segment.
		/// </summary>
		public bool IsLargeArc
		{
			get
			{
				// Angles are normalised to a clockwise span: begin 0, end 315 gives 315, so the
				// flag is true; begin 300, end 30 gives -270 + 360 = 90, so it is false.
				var angle = Ellipse.SectorEndAngle - Ellipse.SectorBeginAngle;

				if (angle < 0)
					angle += 360;

				return angle > 180;
			}
		}

		/// <summary>
		/// Detaches every handler added in the constructor before the base deactivation runs.
		/// </summary>
		protected override void OnDeactivated()
		{
			IsFilledProperty.ValueChanged -= OnIsFilledChanged;
			ColorTrueProperty.ValueChanged -= OnColorTrueValueChanged;
			ColorFalseProperty.ValueChanged -= OnColorFalseValueChanged;
			EllipseTypeProperty.ValueChanged -= OnEllipseTypeChanged;
			EllipseDataProperty.ValueChanged -= OnEllipseDataChanged;
			WidthProperty.ValueChanged -= _presenter.OnWidthValueChanged;
			HeightProperty.ValueChanged -= _presenter.OnHeightValueChanged;
			base.OnDeactivated();
		}
	}
}
