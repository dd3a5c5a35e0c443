/*
 * Builds a simulated parameter table from a control's stored properties. It reads fonts, colors,
 * borders and column widths into fixed display values, works out the row height, and turns each
 * stored parameter into a row view model through the factory. Selection and focus drive each
 * other: setting IsFocused restores the remembered row or clears the selection, and selecting a
 * row while unfocused turns focus on. Up and Down button events move the selection through
 * visible, non-empty rows and wrap at either end. The selection-changing command can cancel a
 * pick, and simulation updates switch row visibility and are passed on to every row.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using CommunityToolkit.Mvvm.Input;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.CommandArguments;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Factories;
using Jalmenex.LibraryGraphDisplay.Simulation;
using static Jalmenex.LibraryGraphDisplay.Simulation.ExecutableAction;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;

internal sealed class ParameterListSimulationViewModel : ControlSimulationViewModel, IStateChangingByButtonControl,
    ISelectableControl
{
    /// <summary>
    /// Backing field that the SelectedParameter setter reads directly, so checking focus there does
    /// not go back through the IsFocused setter.
    /// </summary>
    private bool _isFocused;
    /// <summary>
    /// Row restored when focus returns. It changes only when a non-null row is selected, so
    /// clearing the selection on focus loss keeps it. It stays null when there are no rows or every
    /// row is empty.
    /// </summary>
    private BaseParameterSimulationViewModel _lastTimeSelectedParameter;
    private BaseParameterSimulationViewModel _selectedParameter;

    public ParameterListSimulationViewModel(VisualControlModel control,
        IReadOnlyThemeManager themeManager, ISimulationService simulationService,
        CalculateHeightForControlWithTextService calculateHeightForTextControlService,
        ParameterSimulationViewModelFactory parametersFactory) : base(control, themeManager, simulationService)
    {
        var fontSizeBaseProperty = control.GetProperty("FontSize");
        var foregroundBaseProperty = control.GetProperty("Foreground");
        var editedCellBorderColorBaseProperty = control.GetProperty("EditedCellBorderColor");
        var editedCellBorderThicknessBaseProperty = control.GetProperty("EditedCellBorderThickness");
        var focusColorBaseProperty = control.GetProperty("FocusColor");
        var firstColumnWidth = control.GetProperty("Column1Width");
        var secondColumnWidth = control.GetProperty("Column2Width");
        var thirdColumnWidth = control.GetProperty("Column3Width");
        var isThirdColumnVisible = control.GetProperty("Column3Visibility");
        var parametersList = control.GetProperty<PropertyParametersCollection>("ParametersList");

        // The color values are unboxed with a (long) cast, so each stored color must be a boxed
        // long; any other boxed type throws InvalidCastException.
        FontSize = Convert.ToInt32(fontSizeBaseProperty.Value);
        ForegroundColor = ((long)foregroundBaseProperty.Value).ToMediaColor();
        EditedCellBorderColor = ((long)editedCellBorderColorBaseProperty.Value).ToMediaColor();
        EditedCellBorderThickness = Convert.ToInt32(editedCellBorderThicknessBaseProperty.Value);
        FocusColor = ((long)focusColorBaseProperty.Value).ToMediaColor();
        FirstColumnWidth = Convert.ToInt32(firstColumnWidth.Value);
        SecondColumnWidth = Convert.ToInt32(secondColumnWidth.Value);
        ThirdColumnWidth = Convert.ToInt32(thirdColumnWidth.Value);
        IsThirdColumnVisible = (bool)isThirdColumnVisible.Value;
        ScrollViewerColor = System.Windows.Media.Color.FromRgb(204, 204, 204);

        // Row height is derived from the font size, the edited-cell border thickness and the
        // 2-unit central padding, so a row has room for the edited-cell border.
        RowHeight = calculateHeightForTextControlService.CalculateHeight(FontSize, EditedCellBorderThickness,
            CentralCellPadding);

        Parameters =
            new ObservableCollection<BaseParameterSimulationViewModel>(
                parametersList.ParametersCollection.Parameters.Select(item => parametersFactory
                    .CreateParameterViewModel(item, control,
                        SimulationService)));

        // The first non-empty row is remembered, but nothing is selected yet; the IsFocused
        // assignment below selects it only when the control starts focused.
        _lastTimeSelectedParameter = Parameters.FirstOrDefault(item => !IsEmpty(item));
        _selectedParameter = null;

        IsDefaultFocused = this.GetPropertyValue<bool>("IsDefaultFocused");
        // This must follow the _lastTimeSelectedParameter assignment, because the IsFocused setter
        // copies that field into SelectedParameter.
        IsFocused = IsDefaultFocused;

        SelectionChangingCommand = new RelayCommand<SelectionChangingEventArgs>(OnSelectionChanging);
    }

    public int FontSize { get; }
    public System.Windows.Media.Color ScrollViewerColor { get; }
    public System.Windows.Media.Color ForegroundColor { get; }
    public System.Windows.Media.Color FocusColor { get; }
    public System.Windows.Media.Color EditedCellBorderColor { get; }
    public int EditedCellBorderThickness { get; }

    public ObservableCollection<BaseParameterSimulationViewModel> Parameters { get; }

    public BaseParameterSimulationViewModel SelectedParameter
    {
        get => _selectedParameter;
        set
        {
            // This guard ends the re-entry from IsFocused. Selecting row B while unfocused stores
            // B, sets the remembered row to B, then sets IsFocused, which assigns B again and
            // returns here.
            if (_selectedParameter == value)
                return;
            // The previous row is marked unselected before the new one is stored.
            if (_selectedParameter is not null)
                _selectedParameter.IsSelected = false;

            _selectedParameter = value;
            if (_selectedParameter is not null)
            {
                _selectedParameter.IsSelected = true;
                _lastTimeSelectedParameter = _selectedParameter;
                // Choosing a row while unfocused focuses the list.
                if (!_isFocused)
                    IsFocused = true;
            }

            OnPropertyChanged(nameof(SelectedParameter));
        }
    }

    public Thickness CentralCellPadding => new(2);
    /// <summary>
    /// The outer side adds BorderThickness so cell content clears the control border; with
    /// BorderThickness 1 this gives (2, 2, 3, 2).
    /// </summary>
    public Thickness RightCellPadding => new(2, 2, 2 + BorderThickness, 2);
    public Thickness LeftCellPadding => new(2 + BorderThickness, 2, 2, 2);
    public Thickness TablePadding => new(0, BorderThickness, 0, BorderThickness);
    public Thickness ScrollViewerMargin => new(0, 0, BorderThickness, 0);
    public int FirstColumnWidth { get; }
    public int SecondColumnWidth { get; }
    public int ThirdColumnWidth { get; }
    public bool IsThirdColumnVisible { get; }
    public double RowHeight { get; }

    internal override void UpdateValue(Guid variable, object value)
    {
        base.UpdateValue(variable, value);
        // Rows bound to this visibility variable take the value converted to bool as IsVisible,
        // and then every row gets the update for its own value.
        Parameters.Where(item => item.VisibilityVariableId == variable).ForEach(element =>
            element.IsVisible = Convert.ToBoolean(value));
        Parameters.ForEach(item => item.UpdateValue(variable, value));
    }

    public bool CanBeSelected => true;

    public ICommand SelectionChangingCommand { get; }

    public bool IsFocused
    {
        get => _isFocused;
        set
        {
            _isFocused = value;
            // There is no equality guard, so every assignment reapplies the selection: true
            // restores the remembered row and false clears it.
            SelectedParameter = _isFocused ? _lastTimeSelectedParameter : null;
        }
    }

    public bool IsDefaultFocused { get; }

    public IActionGroup GetActionGroup(string eventType)
    {
        // Only rows that implement IActionParameter supply an action; eventType is not used here.
        if (SelectedParameter is not IActionParameter control)
        {
            return null;
        }

        return control.Action;
    }

    public bool TryHandleButtonAction(ActionEvent eventType, Button button)
    {
        // Pressed and UnPressed are reported as not handled. Any other event with Up moves to an
        // earlier row, and with Down to a later one.
        if (eventType is ActionEvent.Pressed or ActionEvent.UnPressed)
            return false;
        switch (button)
        {
            case Button.Up:
                DecrementSelectedIndex();
                return true;
            case Button.Down:
                IncrementSelectedIndex();
                return true;
            default:
                return false;
        }
    }

    private void IncrementSelectedIndex()
    {
        // With no selection, which is always the case while unfocused, the buttons leave the
        // selection unchanged.
        if (SelectedParameter is null)
            return;

        var selectedIndex = Parameters.IndexOf(SelectedParameter);

        // The search runs forward from the next row for a visible, non-empty row and wraps to the
        // first such row. For rows [A, Empty, B, hidden C] with B selected, no candidate follows
        // B, so A is chosen. If B is the only candidate, it is found again and the setter does
        // nothing.
        var parameterViewModel = Parameters.Skip(selectedIndex + 1).FirstOrDefault(item => item.IsVisible && !IsEmpty(item)) ??
                                 Parameters.FirstOrDefault(item => item.IsVisible && !IsEmpty(item));

        if (parameterViewModel is not null)
            SelectedParameter = parameterViewModel;
    }

    private void DecrementSelectedIndex()
    {
        if (SelectedParameter is null)
            return;

        var selectedIndex = Parameters.IndexOf(SelectedParameter);

        // Take(selectedIndex) covers only the rows above the current one, and the search wraps to
        // the last candidate. With the first row selected, Take(0) is empty, so the last visible,
        // non-empty row is chosen.
        var parameterViewModel =
            Parameters.Take(selectedIndex).LastOrDefault(item => item.IsVisible && !IsEmpty(item)) ??
            Parameters.LastOrDefault(item => item.IsVisible && !IsEmpty(item));

        if (parameterViewModel is not null)
            SelectedParameter = parameterViewModel;
    }

    private void OnSelectionChanging(SelectionChangingEventArgs selectionArgs)
    {
        // Null arguments and items that are not parameter rows are ignored.
        if (selectionArgs?.SelectingItem is not BaseParameterSimulationViewModel parameter)
            return;

        if (!_isFocused)
        {
            // A click on an unfocused list only focuses it: the click's pick is canceled and the
            // remembered row is selected instead.
            selectionArgs.Canceled = true;
            IsFocused = true;
        }

        // Empty rows can never be selected by the pointer, whether or not the list is focused.
        if (IsEmpty(parameter))
            selectionArgs.Canceled = true;
    }

    /// <summary>
    /// Empty rows are placeholders recognized only by their type.
    /// </summary>
    private static bool IsEmpty(BaseParameterSimulationViewModel parameterViewModel)
    {
        return parameterViewModel is EmptyParameterSimulationViewModel;
    }
}
