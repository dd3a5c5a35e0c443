/*
 * Presents a real-time graph control in the editor by tying the control model's property elements
 * to axis view models, a list of displayed trend view models and computed polling parameters. The
 * constructor looks up the properties by name, builds the axes, then validates the stored trend
 * collection or creates four default trends. It next computes the polling values and fills Trends,
 * and only after that subscribes to property events, which OnDeactivated removes again. Changes to
 * width, border thickness, axes and model size all lead to UpdatePollingInterval, which writes the
 * polling period and sections count back to the model and sends a message. The two background
 * handlers keep the color's alpha channel in line with the visibility flag.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using PropertyValueEventArgs = Jalmenex.LibraryGraphDisplay.ControlsProperties.PropertyValueEventArgs;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Events.EventArgs;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;
using Jalmenex.LibraryGraphDisplay.Messages;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

internal sealed class RealTimeGraphViewModel : VisualControlViewModel
{
    private readonly IVariableSelector _variableSelector;
    private readonly IVisualizationRoot _visualizationRoot;
    private readonly IDialogMessageService _dialogMessageService;
    private readonly ITrendCollectionEditor _trendCollectionEditor;
    private readonly IValidatePropertyService<TrendCollection> _validateTrendsService;
    /// <summary>
    /// Has exactly four vertical positions; the i-th displayed trend takes the i-th entry.
    /// </summary>
    private readonly List<double> _availableTrendPositions;
    private readonly BasePropertyElement _backgroundColor;
    private readonly BasePropertyElement _backgroundVisibility;
    private readonly BasePropertyElement _gridColor;
    private readonly BasePropertyElement _gridVisibility;
    private readonly BasePropertyElement _sectionsCount;
    private readonly BasePropertyElement _pollingInterval;
    private readonly BasePropertyElement _widthProperty;
    private readonly BasePropertyElement _borderThicknessProperty;
    private readonly BasePropertyElement _backgroundMode;

    private readonly PropertyTrends _trendsProperty;
    private readonly PropertyAxes _axesProperty;
    private readonly ChangeAlphaChannelService _changeAlphaChannelService;
    private readonly CalculatePollingParametersService _calculatePollingParametersService;

    public RealTimeGraphViewModel(VisualControlModel model, IReadOnlyThemeManager themeManager,
        ChangeAlphaChannelService changeAlphaChannelService,
        IVariableSelector variableSelector,
        ITrendCollectionEditor trendCollectionEditor,
        IVisualizationRoot visualizationRoot,
        IDialogMessageService dialogMessageService,
        IValidatePropertyService<TrendCollection> validateTrendsService,
        IValueConverter<double> timeConverter,
        CalculatePollingParametersService calculatePollingParametersService
        ) : base(model, themeManager)
    {
        _changeAlphaChannelService = changeAlphaChannelService;
        _variableSelector = variableSelector;
        _trendCollectionEditor = trendCollectionEditor;
        _visualizationRoot = visualizationRoot;
        _dialogMessageService = dialogMessageService;
        _validateTrendsService = validateTrendsService;
        _calculatePollingParametersService = calculatePollingParametersService;

        _backgroundColor = GetProperty("BackgroundColor");
        _backgroundVisibility = GetProperty("IsBackgroundVisible");
        _gridColor = GetProperty("GridColor");
        _gridVisibility = GetProperty("GridVisibility");
        // Trends and Axes are read as their specific property types so that TrendCollection and
        // AxesGroup can be reached.
        _trendsProperty = model.GetProperty<PropertyTrends>("Trends");
        _axesProperty = model.GetProperty<PropertyAxes>("Axes");
        _sectionsCount = GetProperty("SectionsCount");
        _pollingInterval = GetProperty("PollingPeriod");
        _widthProperty = GetProperty("Width");
        _borderThicknessProperty = GetProperty("BorderThickness");
        _backgroundMode = GetProperty("BackgroundWork");

        AxisX = new AxisXViewModel(_axesProperty, timeConverter, GraphPadding);
        AxisY = new AxisYViewModel(_axesProperty);
        // Must follow the assignment of _sectionsCount, because that field is the property being
        // collapsed.
        CollapseInnerProperties(model);

        // Runs before the trend event subscriptions below, so assigning a value here does not
        // reach OnTrendsPropertyChanging or OnTrendsPropertyValueChanged; the displayed trends are
        // filled explicitly further down instead.
        InitializeTrendsProperty();
        UpdatePollingInterval();

        // The positions list and the Trends collection must exist before UpdateDisplayedTrends,
        // which reads the first and fills the second.
        _availableTrendPositions = new List<double> { 1d / 2d, 7d / 12d, 8d / 12d, 3d / 4d };
        Trends = new ObservableCollection<ChartTrendViewModel>();
        UpdateDisplayedTrends();

        _backgroundVisibility.ValueChanged += OnBackgroundVisibilityChanged;
        _backgroundColor.ValueChanged += OnBackgroundColorChanged;

        _trendsProperty.ValueChanging += OnTrendsPropertyChanging;
        _trendsProperty.ValueChanged += OnTrendsPropertyValueChanged;
        _axesProperty.ValueChanged += OnAxesPropertyValueChanged;
        _widthProperty.ValueChanged += OnWidthPropertyValueChanged;
        _borderThicknessProperty.ValueChanged += OnBorderThicknessValueChanged;
        _backgroundMode.ValueChanged += OnBackgroundModeChanged;

        DoubleClickCommand = new RelayCommand(OpenTrendsEditor);

        // The handler ignores its arguments and reads the current property values, so this call
        // only applies the initial alpha adjustment to the stored background color.
        OnBackgroundVisibilityChanged(this, new PropertyValueEventArgs(false, true, false));
    }

    private void InitializeTrendsProperty()
    {
        // Each default trend uses EmptyVariable.Instance for both variable arguments, with
        // thickness 1 and the given color converted to a long.
        Trend CreateDefaultTrend(System.Drawing.Color color)
        {
            return new Trend(
                EmptyVariable.Instance,
                ColorsConverter.ToLong(color),
                TrendThickness.Thickness1,
                EmptyVariable.Instance);
        }

        // A stored collection is checked, and if validation fails its corrected version replaces
        // the value; an empty collection is replaced by blue, green, red and yellow defaults.
        if (_trendsProperty.TrendCollection.Trends.Any())
        {
            if (!_validateTrendsService.ValidateAtControlCreation(_trendsProperty.TrendCollection, Model.Id,
                    out var fixedTrendCollection))
                _trendsProperty.Value = fixedTrendCollection;
        }
        else
        {
            var defaultTrends = new List<Trend>
            {
                CreateDefaultTrend(System.Drawing.Color.Blue),
                CreateDefaultTrend(System.Drawing.Color.Green),
                CreateDefaultTrend(System.Drawing.Color.Red),
                CreateDefaultTrend(System.Drawing.Color.Yellow)
            };
            _trendsProperty.Value = new TrendCollection(defaultTrends.ToArray());
        }
    }

    private void CollapseInnerProperties(ControlModel model)
    {
        // Количество отрезков числовой оси всегда рассчитывается на основе размера контрола 
        model.CollapseProperty(_sectionsCount);
    }

    /// <summary>
    /// The X axis maximum is an input of the polling calculation, so an axes change both refreshes
    /// the axis views and recomputes polling.
    /// </summary>
    private void OnAxesPropertyValueChanged(object sender, PropertyValueEventArgs e)
    {
        AxisX.NotifyOnPropertyChanged();
        AxisY.NotifyOnPropertyChanged();
        UpdatePollingInterval();
    }

    /// <summary>
    /// A collection that fails validation is rejected: the pending change is canceled and the
    /// corrected collection returned by the service is set in its place.
    /// </summary>
    private void OnTrendsPropertyChanging(object sender, ValueChangingEventArgs e)
    {
        var value = (TrendCollection)e.NewValue;

        if (_validateTrendsService.ValidateAtPropertyChanging(value, out var fixedTrends))
            return;

        e.Canceled = true;
        _trendsProperty.SetValue(fixedTrends, true);
    }

    private void OnTrendsPropertyValueChanged(object sender, PropertyValueEventArgs e)
    {
        UpdateDisplayedTrends();
    }

    private void OnWidthPropertyValueChanged(object sender, PropertyValueEventArgs e)
    {
        UpdatePollingInterval();
    }

    private void OnBorderThicknessValueChanged(object sender, PropertyValueEventArgs e)
    {
        UpdatePollingInterval();
    }

    private void OnBackgroundModeChanged(object sender, PropertyValueEventArgs e)
    {
        Messenger.Send(new BackgroundWorkModeChangedMessage());
    }

    /// <summary>
    /// Rebuilds Trends from scratch on each call, so the list always mirrors the current collection
    /// rather than being updated item by item.
    /// </summary>
    private void UpdateDisplayedTrends()
    {
        Trends.Clear();

        // The index in Select counts only trends left after the filter; for trends [empty, A, B],
        // A gets position 1/2 and B gets 7/12.
        _trendsProperty.TrendCollection.Trends
            .Where(item => !item.Variable.IsEmpty)
            .Select((item, i) => new ChartTrendViewModel(((long)item.Color).ToMediaColor(), item.Thickness,
                _availableTrendPositions[i]))
            .ForEach(viewModel => { Trends.Add(viewModel); });

        // The change notification is raised once for the property as a whole, after the collection
        // has been refilled.
        OnPropertyChanged(nameof(Trends));
    }

    public override void UpdateModelSizes()
    {
        base.UpdateModelSizes();

        UpdatePollingInterval();
    }

    /// <summary>
    /// Combines the current width, the fixed padding, the border thickness and the X axis maximum
    /// into one request, and takes both the polling interval and the sections count from a single
    /// calculation.
    /// </summary>
    private void UpdatePollingInterval()
    {
        var request = new CalculatePollingParametersRequest(Width, GraphPadding, BorderThickness,
            _axesProperty.AxesGroup.AxisX.MaxValue);
        var response = _calculatePollingParametersService.Calculate(request);

        _pollingInterval.SetValue(response.PollingInterval, false);
        _sectionsCount.SetValue(response.SectionsCount, false);

        // Sent on every recalculation, including the one made in the constructor.
        Messenger.Send(new PollingParametersChangedMessage());
    }

    /// <summary>
    /// A visible background gets the maximum alpha and a hidden one the minimum alpha, each applied
    /// to the stored color value.
    /// </summary>
    private void OnBackgroundVisibilityChanged(object sender, PropertyValueEventArgs e)
    {
        var colorValue = (long)_backgroundColor.Value;
        _backgroundColor.Value = (bool)_backgroundVisibility.Value
            ? _changeAlphaChannelService.ChangeAlphaChannelToMax(colorValue)
            : _changeAlphaChannelService.ChangeAlphaChannelToMin(colorValue);
    }

    /// <summary>
    /// If the background is hidden, a newly chosen color that still has a non-empty alpha is
    /// brought back to the minimum alpha, so the background stays hidden.
    /// </summary>
    private void OnBackgroundColorChanged(object sender, PropertyValueEventArgs e)
    {
        var colorValue = (long)_backgroundColor.Value;

        if (!(bool)_backgroundVisibility.Value && _changeAlphaChannelService.IsAlphaChannelNotEmpty(colorValue))
            _backgroundColor.Value = _changeAlphaChannelService.ChangeAlphaChannelToMin(colorValue);
    }

    /// <summary>
    /// The editor receives the current collection along with the services it needs, and its result
    /// is written back through the property.
    /// </summary>
    private void OpenTrendsEditor()
    {
        var editedTrends = _trendCollectionEditor.EditTrends(Model, _variableSelector, _visualizationRoot,
            _dialogMessageService, _trendsProperty.TrendCollection);

        _trendsProperty.SetValue(editedTrends, true, true);
    }

    public System.Windows.Media.Color BackgroundColor => ((long)_backgroundColor.Value).ToMediaColor();
    public System.Windows.Media.Color GridColor => ((long)_gridColor.Value).ToMediaColor();
    public bool IsGridVisible => (bool)_gridVisibility.Value;
    /// <summary>
    /// Fixed at 10 and shared by AxisX and the polling calculation, so both work from the same
    /// drawable width.
    /// </summary>
    public double GraphPadding => 10;

    public AxisViewModel AxisX { get; }
    public AxisViewModel AxisY { get; }

    public ObservableCollection<ChartTrendViewModel> Trends { get; }

    /// <summary>
    /// Removes exactly the eight handlers added in the constructor, so the model's properties stop
    /// calling into this instance once it is deactivated.
    /// </summary>
    protected override void OnDeactivated()
    {
        _backgroundVisibility.ValueChanged -= OnBackgroundVisibilityChanged;
        _backgroundColor.ValueChanged -= OnBackgroundColorChanged;
        _trendsProperty.ValueChanging -= OnTrendsPropertyChanging;
        _trendsProperty.ValueChanged -= OnTrendsPropertyValueChanged;
        _axesProperty.ValueChanged -= OnAxesPropertyValueChanged;
        _widthProperty.ValueChanged -= OnWidthPropertyValueChanged;
        _borderThicknessProperty.ValueChanged -= OnBorderThicknessValueChanged;
        _backgroundMode.ValueChanged -= OnBackgroundModeChanged;

        base.OnDeactivated();
    }
}
