/*
 * Base of the simulation view models. The constructor resolves the bound variables, the visibility
 * variable and the appearance values from the control's properties, falling back to the current
 * theme where a property is absent. Geometry is read live from the control. Subclasses extend
 * UpdateValue, calling the base first so visibility is handled, and read their own properties
 * through GetPropertyValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Simulation;
using Color = System.Windows.Media.Color;
using Thickness = System.Windows.Thickness;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation
{
    public abstract class ControlSimulationViewModel : ObservableRecipient
    {
        private Color _activeColor;
        protected Guid VisibilityVariableId;

        protected readonly VisualControlModel Control;
        protected readonly IReadOnlyThemeManager ThemeManager;
        protected readonly ISimulationService SimulationService;

        private bool _isVisible = true;

        protected ControlSimulationViewModel(VisualControlModel control, IReadOnlyThemeManager themeManager, ISimulationService simulationService)
        {
            Control = control;

            var properties = Control.Properties.ToList();
            // The query is deferred: it runs over the copied list each time BindedVariables is
            // enumerated, collecting the ids of every variable property.
            BindedVariables = properties.OfType<IVariableProperty>().SelectMany(p => p.VariablesIds);

            var visible = Control.TryGetProperty("Visible") as IVariableProperty;
            // Without a Visible property, or with one that lists no variable, the id is
            // Guid.Empty.
            VisibilityVariableId = visible?.VariablesIds.FirstOrDefault() ?? Guid.Empty;

            ThemeManager = themeManager;

            ActiveColor = ThemeManager.CurrentTheme.ControlActiveColor;
            
            var backgroundColor = control.TryGetProperty("BackgroundColor");
            // Colours are stored as Int64 values and converted here; a missing property takes the
            // theme default.
            BackgroundColor = backgroundColor != null ? ColorsConverter.ToMediaColor((Int64) backgroundColor.Value) : ThemeManager.CurrentTheme.ControlBackgroundColor;

            var borderThickness = control.TryGetProperty("BorderThickness");
            BorderThickness = borderThickness != null ? Convert.ToInt32(borderThickness.Value) : ThemeManager.CurrentTheme.ControlBorderWidth;

            var borderColor = control.TryGetProperty("BorderColor");
            BorderColor = borderColor != null ? ColorsConverter.ToMediaColor((Int64)borderColor.Value) : ThemeManager.CurrentTheme.ControlBorderColor;

            SimulationService = simulationService;
        }

        public double X => Control.CoordinateX;
        public double Y => Control.CoordinateY;
        public double Width => Control.Width;
        public double Height => Control.Height;

        public IEnumerable<Guid> BindedVariables { get; }

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                _isVisible = value;
                OnPropertyChanged();
            }
        }

        public Color BackgroundColor { get; }

        public virtual Color BorderColor { get; protected set; }
        public virtual Color SelectedBorderColor => ThemeManager.CurrentTheme.ControlSelectedBorderColor;

        public virtual Color ActiveColor
        {
            get => _activeColor;
            protected set
            {
                _activeColor = value;
                OnPropertyChanged();
            }
        }

        public int BorderThickness { get; protected set; }
        /// <summary>
        /// Padding defaults to the theme's uniform value; subclasses override it where borders or
        /// focus change it.
        /// </summary>
        public virtual Thickness Padding => new((double)ThemeManager.CurrentTheme.Padding);

        internal virtual void UpdateValue(Guid variable, object value)
        {
            // Convert.ToBoolean also accepts numbers, treating non-zero as true.
            if (variable == VisibilityVariableId)
                IsVisible = Convert.ToBoolean(value);
        }

        /// <summary>
        /// Both overloads throw InvalidOperationException when the property's value is null. The
        /// generic one also casts, so a stored value of another type fails at the cast.
        /// </summary>
        protected T GetPropertyValue<T>(string propertyName) => (T)(Control.GetProperty(propertyName).Value ?? throw new InvalidOperationException());

        protected object GetPropertyValue(string propertyName) => Control.GetProperty(propertyName).Value ?? throw new InvalidOperationException();
    }
}
