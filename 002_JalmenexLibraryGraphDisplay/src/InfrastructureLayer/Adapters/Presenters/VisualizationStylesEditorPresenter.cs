/*
 * Backs the user-style editor: it holds the user styles as view models, tracks the selected one
 * and exposes commands to create, duplicate, delete, import, export and save styles. Edits stay in
 * the view models until SaveStyle sends modified parameters and control styles to the change
 * service. That service returns a new ModificationLabel, which every later call must use. For this
 * reason duplicate and export save the selected style first, and import saves all styles first.
 * Setting SelectedStyle re-evaluates the commands that need a selection.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters;

internal sealed class
    VisualizationStylesEditorPresenter : ObservableRecipient
{
    private readonly ICreateDefaultStyleService _createDefaultStyleService;
    private readonly IDuplicateStyleService _duplicateStyleService;
    private readonly IChangeVisualizationStyleService _changeStyleService;
    private readonly IDeleteStyleService _deleteStyleService;
    private readonly IExportStyleService _exportStyleService;
    private readonly IImportStyleService _importStyleService;

    private readonly IStyleRepository _styleRepository;
    private readonly IVisualizationRoot _visualizationRoot;

    private readonly StyleViewModelConverter _converter;
    /// <summary>
    /// Backing field for SelectedStyle. Assign through the property instead, so that command states
    /// are refreshed.
    /// </summary>
    private VisualizationStyleViewModel? _selectedStyle;

    public VisualizationStylesEditorPresenter(
        ICreateDefaultStyleService createDefaultStyleService,
        IDuplicateStyleService duplicateStyleService,
        IChangeVisualizationStyleService changeStyleService,
        IDeleteStyleService deleteStyleService,
        IStyleRepository styleRepository,
        IVisualizationRoot visualizationRoot,
        IControlDisplayDataProvider controlDisplayData,
        IDialogMessageService dialogMessageService,
        IExportStyleService exportStyleService,
        IImportStyleService importStyleService,
        Guid? selectedStyleId = null)
    {
        _createDefaultStyleService = createDefaultStyleService ??
                                     throw new ArgumentNullException(nameof(createDefaultStyleService));
        _duplicateStyleService =
            duplicateStyleService ?? throw new ArgumentNullException(nameof(duplicateStyleService));
        _changeStyleService = changeStyleService ?? throw new ArgumentNullException(nameof(changeStyleService));
        _deleteStyleService = deleteStyleService ?? throw new ArgumentNullException(nameof(deleteStyleService));
        _styleRepository = styleRepository ?? throw new ArgumentNullException(nameof(styleRepository));
        _visualizationRoot = visualizationRoot ?? throw new ArgumentNullException(nameof(visualizationRoot));
        // These two parameters are null-checked by assigning them to themselves. They are only
        // handed to the converter and are not stored.
        controlDisplayData = controlDisplayData ?? throw new ArgumentNullException(nameof(controlDisplayData));
        dialogMessageService = dialogMessageService ?? throw new ArgumentNullException(nameof(dialogMessageService));
        _exportStyleService = exportStyleService ?? throw new ArgumentNullException(nameof(exportStyleService));
        _importStyleService = importStyleService ?? throw new ArgumentNullException(nameof(importStyleService));

        _converter = new StyleViewModelConverter(_visualizationRoot, controlDisplayData, dialogMessageService);

        CreateStyleCommand = new RelayCommand(CreateStyle);
        DuplicateStyleCommand = new RelayCommand(DuplicateStyle, CanDuplicateStyle);
        DeleteStyleCommand = new RelayCommand(DeleteStyle, CanDeleteStyle);
        SaveStylesCommand = new RelayCommand(SaveStyles);
        ExportStyleCommand = new RelayCommand(ExportStyle, CanExportStyle);
        ImportStyleCommand = new RelayCommand(ImportStyle);
        ResetControlSelectionCommand = new RelayCommand(ResetControlSelection);

        PreviewScale = new PreviewScaleViewModel();
        
        // Styles start in the repository's order. If no style's label equals selectedStyleId, the
        // first style is selected, and if there are no styles the selection is null.
        Styles = new ObservableCollection<VisualizationStyleViewModel>(
            _styleRepository.LoadUserStyles().Select(_converter.Convert));
        SelectedStyle = Styles.FirstOrDefault(style => style.ModificationLabel == selectedStyleId)
                        ?? Styles.FirstOrDefault();
    }

    public ICommand CreateStyleCommand { get; }
    public RelayCommand DuplicateStyleCommand { get; }

    public RelayCommand DeleteStyleCommand { get; }

    public RelayCommand ExportStyleCommand { get; }
    public RelayCommand ImportStyleCommand { get; }
    
    public RelayCommand ResetControlSelectionCommand { get; }

    public ICommand SaveStylesCommand { get; }

    public PreviewScaleViewModel PreviewScale { get; }

    public ObservableCollection<VisualizationStyleViewModel> Styles { get; }

    public VisualizationStyleViewModel? SelectedStyle
    {
        get => _selectedStyle;
        // The CanExecute checks of these three commands read only SelectedStyle, so raising these
        // notifications is what enables or disables them.
        set
        {
            _selectedStyle = value;
            OnPropertyChanged(nameof(SelectedStyle));
            DuplicateStyleCommand.NotifyCanExecuteChanged();
            DeleteStyleCommand.NotifyCanExecuteChanged();
            ExportStyleCommand.NotifyCanExecuteChanged();
        }
    }

    private void CreateStyle()
    {
        // Passes the names held in the view models, including renames that have not been saved
        // yet.
        var styleNames = Styles.Select(item => item.StyleParameters.Name);

        var styleDomain = _createDefaultStyleService.CreateDefaultStyle(styleNames);

        var style = _converter.Convert(styleDomain);

        // The new style is added at the end and selected, and is not placed by repository order as
        // DuplicateStyle does.
        Styles.Add(style);
        SelectedStyle = style;
    }

    private void DuplicateStyle()
    {
        var styleViewModel = SelectedStyle;

        if (styleViewModel == null)
        {
            return;
        }

        // Saving first stores any pending edits and updates ModificationLabel, and the duplicate
        // call below then uses that label.
        SaveStyle(styleViewModel);

        var styleNames = Styles.Select(item => item.StyleParameters.Name);

        var styleDomain = _duplicateStyleService.DuplicateStyle(styleViewModel.ModificationLabel, styleNames);
        var style = _converter.Convert(styleDomain);

        // The insert position is the duplicate's index in a freshly loaded repository list, so it
        // lands in the right place only while Styles matches repository order. The selection stays
        // on the original style.
        var loadedStyles = _styleRepository.LoadUserStyles().ToList();
        var actualIndex = loadedStyles.FindIndex(item => item.ModificationLabel == styleDomain.ModificationLabel);

        Styles.Insert(actualIndex, style);
    }

    private bool CanDuplicateStyle()
    {
        return SelectedStyle != null;
    }

    private void DeleteStyle()
    {
        var styleViewModel = SelectedStyle;

        if (styleViewModel == null)
        {
            return;
        }

        // A false result leaves both the list and the selection unchanged.
        var confirmationResult = _deleteStyleService.DeleteStyle(styleViewModel.ModificationLabel, _visualizationRoot);

        if (!confirmationResult)
        {
            return;
        }

        // The index is taken before removal so that a neighbour can be selected. With styles A, B,
        // C, deleting C gives index 2, which equals the new count 2, so B is selected; deleting A
        // selects the new Styles[0], which is B.
        var index = Styles.IndexOf(styleViewModel);
        Styles.Remove(styleViewModel);

        if (!Styles.Any())
        {
            SelectedStyle = null;
        }
        else if (index == Styles.Count)
        {
            SelectedStyle = Styles[index - 1];
        }
        else
        {
            SelectedStyle = Styles[index];
        }
    }

    private bool CanDeleteStyle()
    {
        return SelectedStyle != null;
    }

    private void ExportStyle()
    {
        if (SelectedStyle == null)
        {
            return;
        }

        // Saving first puts the current edits in the repository and updates the label that is read
        // on the next line.
        SaveStyle(SelectedStyle);

        _exportStyleService.Export(SelectedStyle.ModificationLabel);
    }

    private bool CanExportStyle()
    {
        return SelectedStyle != null;
    }

    private void ImportStyle()
    {
        // Every style is saved before the import, even when the import then returns null and
        // nothing is added.
        SaveStyles();
        
        var importedStyle = _importStyleService.Import();

        if (importedStyle == null)
        {
            return;
        }

        var styleViewModel = _converter.Convert(importedStyle);
        Styles.Add(styleViewModel);
        SelectedStyle = styleViewModel;
    }

    private void ResetControlSelection()
    {
        if (SelectedStyle == null)
        {
            return;
        }
        
        // Clears the control selection of the selected style only, so other styles keep theirs.
        SelectedStyle.SelectedControlStyle = null;
    }

    private void SaveStyles()
    {
        foreach (var style in Styles)
        {
            SaveStyle(style);
        }
    }

    /// <summary>
    /// Each change call returns a new label, which is written back before the next call, so every
    /// change is applied on top of the previous one. ResetModified clears the flag so the same edit
    /// is not sent a second time.
    /// </summary>
    private void SaveStyle(VisualizationStyleViewModel style)
    {
        if (style.StyleParameters.IsModified)
        {
            style.ModificationLabel = _changeStyleService.ChangeStyleParameters(style.ModificationLabel,
                _converter.ToDomain(style.StyleParameters));
            style.StyleParameters.ResetModified();
        }

        foreach (var controlStyle in style.ControlStyles.Where(item => item.IsModified))
        {
            style.ModificationLabel = _changeStyleService.ChangeControlStyle(style.ModificationLabel,
                _converter.ToDomain(controlStyle));
            controlStyle.ResetModified();
        }
    }
}
