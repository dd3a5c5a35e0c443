/*
 * Edits the list of trend lines for a control. The collection view model wraps each Trend in a
 * TrendViewModel, converting its color to a media color and its thickness to an index into the
 * allowed thickness list. It shares one type map and one visibility type list among all trends.
 * Each TrendViewModel exposes commands to pick its variable, its visibility variable and its
 * color, and to change the variable type index. Changing the type of a bound variable asks for
 * confirmation and unbinds the variable.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using Jalmenex.General;
using MessageBoxResult = System.Windows.MessageBoxResult;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

internal class TrendCollectionEditorViewModel : ObservableRecipient
{
    private TrendViewModel _selectedTrend;

    public TrendCollectionEditorViewModel(IEnumerable<Trend> trends,
        IVariableSelector variableSelector, List<TrendThickness> validLineThickness,
        IVisualizationRoot visualizationRoot, IDialogMessageService dialogMessageService, string controlName)
    {
        // Maps each allowed type to its index in ValidVariableTypes: ULong and Long both map to 0
        // (the Long name), and Float maps to 1.
        var allowedVariableTypes = new Dictionary<VariableType, int>
        {
            { VariableType.ULong, 0 },
            { VariableType.Float, 1 },
            { VariableType.Long, 0 }
        };

        // Visibility variables can only be of the Bit type.
        var allowedVisibilityVariableTypes = new[] { VariableType.Bit };

        // IndexOf returns -1 for a thickness that is not in the valid list.
        Trends = new ObservableCollection<TrendViewModel>(trends.Select(trend =>
            new TrendViewModel(trend.Variable, trend.VisibilityVariable, ColorsConverter.ToMediaColor(trend.LineColor),
                validLineThickness.IndexOf(trend.LineThickness),
                variableSelector, visualizationRoot, allowedVariableTypes, allowedVisibilityVariableTypes,
                dialogMessageService)));

        // First throws InvalidOperationException when no trends are given.
        _selectedTrend = Trends.First();

        // Exposes the thickness values as integers for the selector.
        ValidLineThickness = validLineThickness.Select(item => (int)item).ToList();

        ValidVariableTypes = new List<string>
        {
            Resources.LongTypeName,
            Resources.FloatTypeName
        };

        // The header is the lines-list caption followed by a space and the control name.
        EditorHeader = Resources.LinesList + " " + controlName;
    }

    public List<int> ValidLineThickness { get; }

    public List<string> ValidVariableTypes { get; }

    public TrendViewModel SelectedTrend
    {
        get => _selectedTrend;

        set
        {
            _selectedTrend = value;

            OnPropertyChanged();
        }
    }

    public ObservableCollection<TrendViewModel> Trends { get; }

    public string EditorHeader { get; }
}

internal sealed class TrendViewModel : ObservableRecipient
{
    private readonly IVariableSelector _variableSelector;
    private readonly IVisualizationRoot _visualizationRoot;

    private readonly IReadOnlyDictionary<VariableType, int> _allowedVariableTypes;
    private readonly IReadOnlyCollection<VariableType> _allowedVisibilityVariableTypes;
    private readonly IDialogMessageService _dialogMessageService;

    private Color _lineColor;

    public TrendViewModel(IVariable variable, IVariable visibilityVariable, Color lineColor,
        int lineThicknessIndex, IVariableSelector variableSelector, IVisualizationRoot visualizationRoot,
        IReadOnlyDictionary<VariableType, int> allowedVariableTypes,
        IReadOnlyCollection<VariableType> allowedVisibilityVariableTypes, IDialogMessageService dialogMessageService)
    {
        _variableSelector = variableSelector;
        _visualizationRoot = visualizationRoot;

        _allowedVariableTypes = allowedVariableTypes;
        _allowedVisibilityVariableTypes = allowedVisibilityVariableTypes;

        _dialogMessageService = dialogMessageService;

        Variable = variable;
        VisibilityVariable = visibilityVariable;

        _lineColor = lineColor;

        LineThicknessIndex = lineThicknessIndex;

        SelectVariableCommand = new RelayCommand(SelectVariable);
        SelectVisibilityVariableCommand = new RelayCommand(SelectVisibilityVariable);
        SelectColorCommand = new RelayCommand(SelectColor);
        UpdateVariableTypeCommand = new RelayCommand<int>(UpdateVariableType);

        // An empty variable starts at index 0. Otherwise its type is looked up in the map, which
        // throws KeyNotFoundException for a type that is not listed.
        VariableTypeIndex = Variable.IsEmpty ? 0 : _allowedVariableTypes[Variable.Type];
    }

    public IVariable Variable { get; private set; }

    public IVariable VisibilityVariable { get; private set; }

    /// <summary>
    /// Setting LineColor also raises a notification for ColorDescription, because that text is
    /// built from the color's R, G and B values.
    /// </summary>
    public Color LineColor
    {
        get => _lineColor;
        private set
        {
            _lineColor = value;

            OnPropertyChanged();

            OnPropertyChanged(nameof(ColorDescription));
        }
    }

    public string ColorDescription => $"[R={LineColor.R}, G={LineColor.G}, B={LineColor.B}]";

    public int LineThicknessIndex { get; set; }

    public int VariableTypeIndex { get; private set; }

    public ICommand SelectVariableCommand { get; }

    public ICommand SelectVisibilityVariableCommand { get; }

    public ICommand SelectColorCommand { get; }

    public ICommand UpdateVariableTypeCommand { get; }

    private void SelectVariable()
    {
        // Every type that has the current index is offered; for index 0 that is both ULong and Long.
        Variable = _variableSelector.SelectVariable(
            _allowedVariableTypes.Where(item => item.Value == VariableTypeIndex).Select(item => item.Key).ToArray(),
            Variable);

        OnPropertyChanged(nameof(Variable));
    }

    /// <summary>
    /// The picker is limited to the allowed visibility types and starts from the current visibility
    /// variable.
    /// </summary>
    private void SelectVisibilityVariable()
    {
        VisibilityVariable = _variableSelector.SelectVariable(_allowedVisibilityVariableTypes, VisibilityVariable);

        OnPropertyChanged(nameof(VisibilityVariable));
    }

    /// <summary>
    /// Opens a Windows Forms color dialog preset to the current line color. Closing the dialog
    /// without OK changes nothing.
    /// </summary>
    private void SelectColor()
    {
        using ColorDialog colorDialog = new ColorDialog();

        // The dialog's custom colors come from the visualization root, so every trend editor
        // shares them.
        colorDialog.CustomColors = _visualizationRoot.ColorEditorCustomColors?.ToArray();

        colorDialog.Color = ColorsConverter.ToDrawingColor(LineColor);

        if (colorDialog.ShowDialog() != DialogResult.OK)
        {
            return;
        }

        LineColor = ColorsConverter.ToMediaColor(colorDialog.Color);

        // The custom colors are stored back only after OK, so they carry over to the next dialog.
        _visualizationRoot.ColorEditorCustomColors = colorDialog.CustomColors;
    }

    /// <summary>
    /// Picking the current index does nothing. If a variable is bound, the user must answer Yes,
    /// which unbinds it; answering No keeps both the variable and the index.
    /// </summary>
    private void UpdateVariableType(int variableTypeIndex)
    {
        if (variableTypeIndex == VariableTypeIndex)
        {
            return;
        }

        if (!Variable.IsEmpty)
        {
            var result = _dialogMessageService.Show(string.Format(Resources.VariableHasReference, Variable.Name),
                Resources.JalmenexLogicTitle, System.Windows.MessageBoxButton.YesNo,
                System.Windows.MessageBoxImage.Warning);

            if (result != MessageBoxResult.Yes)
            {
                return;
            }

            // The binding is replaced with the shared empty variable, so the next SelectVariable
            // starts with no selection.
            Variable = EmptyVariable.Instance;
            OnPropertyChanged(nameof(Variable));
        }

        VariableTypeIndex = variableTypeIndex;

        OnPropertyChanged(nameof(VariableTypeIndex));
    }
}
