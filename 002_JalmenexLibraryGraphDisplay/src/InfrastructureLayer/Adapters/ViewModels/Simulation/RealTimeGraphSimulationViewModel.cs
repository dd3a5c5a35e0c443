/*
 * Shows a real-time chart in the simulation. Grid settings and two axes are built from stored
 * properties, and the X axis also gets the time converter and the graph padding. One trend view
 * model is made for each stored trend that has a variable, and each gets a fixed position by its
 * order. Simulation updates only switch the visibility of trends bound to the updated visibility
 * variable.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;
using Jalmenex.LibraryGraphDisplay.Simulation;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;

internal sealed class RealTimeGraphSimulationViewModel : ControlSimulationViewModel
{
    public RealTimeGraphSimulationViewModel(VisualControlModel control,
        IReadOnlyThemeManager themeManager, ISimulationService simulationService, IValueConverter<double> timeConverter)
        : base(control, themeManager, simulationService)
    {
        GridColor = this.GetPropertyValue<long>("GridColor").ToMediaColor();
        IsGridVisible = this.GetPropertyValue<bool>("GridVisibility");
        var axesProperty = control.GetProperty<PropertyAxes>("Axes");
        AxisX = new AxisXViewModel(axesProperty, timeConverter, GraphPadding);
        AxisY = new AxisYViewModel(axesProperty);
        Trends = new ObservableCollection<ChartTrendSimulationViewModel>();
        var trendsProperties = control.GetProperty<PropertyTrends>("Trends");
        // The Select index counts only trends kept by the Where filter. The first kept trend gets
        // 0.5, the second 7/12 (about 0.583), the third 2/3 and the fourth 3/4. The list has four
        // entries, so at most four non-empty trends can be built.
        var availableTrendPositions = new List<double>() { 0.5, 7.0 / 12, 2.0 / 3, 3.0 / 4 };
        trendsProperties.TrendCollection.Trends.Where(item => !item.Variable.IsEmpty).Select((item, i) =>
            new ChartTrendSimulationViewModel(
                item.VisibilityVariable.Id,
                ((long)item.Color).ToMediaColor(), item.Thickness, availableTrendPositions[i])).ForEach(viewModel =>
            Trends.Add(viewModel));
    }

    public Color GridColor { get; }
    public bool IsGridVisible { get; }
    /// <summary>
    /// This fixed padding of 10 is passed to the X axis when it is built.
    /// </summary>
    public double GraphPadding => 10;
    public AxisViewModel AxisX { get; }
    public AxisViewModel AxisY { get; }
    public ObservableCollection<ChartTrendSimulationViewModel> Trends { get; }

    internal override void UpdateValue(Guid variable, object value)
    {
        base.UpdateValue(variable, value);
        // Matching uses each trend's visibility variable, and the value converted to bool sets
        // IsVisible; no trend data is changed here.
        Trends.Where(trend => trend.VisibilityVariableId == variable)
            .ForEach(trend => trend.IsVisible = Convert.ToBoolean(value));
    }
}
