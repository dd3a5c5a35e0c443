/*
 * Acts as the common base for control view models in simulation and as the factory that builds
 * them. `CreateViewModel` picks the subclass from the control's type name. The constructor takes
 * bound variables, the visibility variable, the active colour and the font size from the control
 * model and the current theme. Later, the simulation pushes variable updates through
 * `UpdateValue`. Each subclass overrides it to react to its own variables and calls the base so
 * visibility keeps working.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.GraphicStyles;

namespace Jalmenex.LibraryGraphDisplay.Simulation.Controls
{
    public abstract class ControlSimulationViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        protected readonly VisualControlModel _control;
        protected readonly IReadOnlyThemeManager _themeManager;
        protected readonly ISimulationService _simulationService;
        protected Guid _visibilityVariable;
        private bool _isVisible = true;
        private Color _activeColor;

        protected ControlSimulationViewModel(VisualControlModel control, IReadOnlyThemeManager themeManager, ISimulationService simulationService)
        {
            _control = control;
            var properties = _control.Properties.ToList();
            // The property list is copied once here, but `SelectMany` is lazy, so the ids are
            // collected again each time `BindedVariables` is enumerated. Duplicate ids across
            // properties are kept.
            BindedVariables = properties.OfType<IVariableProperty>().SelectMany(p => p.VariablesIds);
            // Only the first variable of the "Visible" property counts. If there is no such
            // property, or it is not an `IVariableProperty`, the value is `Guid.Empty`.
            _visibilityVariable = (_control.GetProperty("Visible") as IVariableProperty)?.VariablesIds.FirstOrDefault() ?? Guid.Empty;

            _themeManager = themeManager;
            // This is the default that subclasses may overwrite in their own constructors, as the
            // bar does with its "Color" property.
            ActiveColor = _themeManager.CurrentTheme.ControlActiveColor;
            // `Convert.ToInt32` rounds, so a stored 11.6 becomes 12. A missing property or one
            // that is not a `BasePropertyElement` uses the theme default.
            FontSize = control.GetProperty("FontSize") is BasePropertyElement fs
                ? Convert.ToInt32(fs.Value)
                : _themeManager.CurrentTheme.DefaultFontSize;

            _simulationService = simulationService;
        }

        /// <summary>
        /// Position and size are read live from the model on each access and raise no change
        /// notification here.
        /// </summary>
        public double X => _control.CoordinateX;
        public double Y => _control.CoordinateY;
        public double Width => _control.Width;
        public double Height => _control.Height;
        public IEnumerable<Guid> BindedVariables { get; }

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                _isVisible = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Theme colours are looked up on every read from `CurrentTheme`, and nothing in this class
        /// raises change notification for them.
        /// </summary>
        public virtual Color ForegroundColor => _themeManager.CurrentTheme.ForegroundColor;

        public virtual Color BackgroundColor => _themeManager.CurrentTheme.ControlBackgroundColor;
        
        public virtual Color BorderColor => _themeManager.CurrentTheme.ControlBorderColor;
        
        public virtual Color SelectedBorderColor => _themeManager.CurrentTheme.ControlSelectedBorderColor;
        
        public virtual Color ActiveColor
        {
            get => _activeColor;
            protected set
            {
                _activeColor = value;
                RaisePropertyChanged();
            }
        }
        
        public int FontSize { get; }
        
        /// <summary>
        /// The theme's single padding value is used on all four sides.
        /// </summary>
        public virtual Thickness Padding => new Thickness(_themeManager.CurrentTheme.Padding);
        

        /// <summary>
        /// Only the visibility variable is handled here. `Convert.ToBoolean` turns 1 into true and
        /// "False" into false.
        /// </summary>
        internal virtual void UpdateValue(Guid variable, object value)
        {
            if (variable == _visibilityVariable)
            {
                IsVisible = Convert.ToBoolean(value);
            }
        }
        
        /// <summary>
        /// Matching is on the exact full type name string. Any other name throws
        /// `NotSupportedException` with that name as its message.
        /// </summary>
        public static ControlSimulationViewModel CreateViewModel(VisualControlModel control, IReadOnlyThemeManager themeManager, ISimulationService simulationService)
        {
            return control.Name switch
            {
                "Jalmenex.LibraryGraphDisplay.Models.LabelModel" => new LabelSimulationViewModel(control, themeManager, simulationService),
                "Jalmenex.LibraryGraphDisplay.Models.DynamicTextModel" => new DynamicTextSimulationViewModel(control, themeManager, simulationService),
                "Jalmenex.LibraryGraphDisplay.Models.IntegerEditorModel" => new IntegerEditorSimulationViewModel(control, themeManager, simulationService),
                "Jalmenex.LibraryGraphDisplay.Models.FloatEditorModel" => new FloatEditorSimulationViewModel(control, themeManager, simulationService),
                "Jalmenex.LibraryGraphDisplay.Models.TimeModel" => new DateTimeEditorSimulationViewModel(control, themeManager, simulationService),
                "Jalmenex.LibraryGraphDisplay.Models.IpModel" => new IpEditorSimulationViewModel(control, themeManager, simulationService),
                "Jalmenex.LibraryGraphDisplay.Models.IndicationModel" => new IndicationSimulationViewModel(control, themeManager, simulationService),
                "Jalmenex.LibraryGraphDisplay.Models.BarModel" => new BarSimulationViewModel(control, themeManager, simulationService),
                _ => throw new NotSupportedException(control.Name)
            };
        }
    }
}
