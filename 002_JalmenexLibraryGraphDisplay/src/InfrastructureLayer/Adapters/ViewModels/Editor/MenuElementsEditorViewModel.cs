/*
 * Backing view model for the menu elements editor. It wraps the incoming menu elements as
 * MenuElementViewModel rows. It builds the transition target list with an empty entry inserted
 * first, so index 0 means no screen. Each row's screen index comes from matching its transition's
 * target id against that list. The editor also acts as the rows' ISelectMenuElementText, returning
 * a target's name for an index. Commands add rows up to 128 and delete the selected row, refilling
 * with a default row when the list empties.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.ButtonsActions;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

internal sealed class MenuElementsEditorViewModel : ObservableRecipient, ISelectMenuElementText
{
    #region private

    private MenuElementViewModel _selectedElement;
    private readonly IVariableSelector _variableSelector;
    private readonly IDialogMessageService _dialogMessageService;

    #endregion //private

    #region properties

    public ObservableCollection<MenuElementViewModel> Elements { get; }

    public List<ScreenToTransitionViewModel> ValidTransitions { get; }

    #endregion //properties

    public MenuElementsEditorViewModel(
        IEnumerable<DomainLayer.MenuControlElement> menuElements,
        IEnumerable<IScreenTreeNodeModel> validTransitions,
        IVariableSelector variableSelector,
        IDialogMessageService dialogMessageService,
        string controlName)
    {
        #region check

        if (menuElements == null)
        {
            throw new ArgumentNullException(nameof(menuElements));
        }

        #endregion //check

        _variableSelector = variableSelector;
        _dialogMessageService = dialogMessageService;
        // A null screen stands for "no transition" and is placed at index 0 below.
        var defaultTransition = new ScreenToTransitionViewModel(null);
        var validScreensCollection = validTransitions.Select(s => new ScreenToTransitionViewModel(s)).ToList();

        #region add default transition

        validScreensCollection.Insert(0, defaultTransition);

        #endregion //add default transition

        // ValidTransitions must be assigned before Elements is filled, because GetScreenIndex
        // searches it.
        ValidTransitions = new List<ScreenToTransitionViewModel>(validScreensCollection);

        #region fill elements

        Elements = new ObservableCollection<MenuElementViewModel>(menuElements
            .Select(element => new MenuElementViewModel(element.Text,
                GetScreenIndex(element.Transition),
                element.Variable,
                variableSelector, this)));
        // First() throws on an empty sequence, so callers must pass at least one menu element.
        _selectedElement = Elements.First();
        AddNewElementCommand = new RelayCommand(AddNewElement);
        DeleteSelectedElementCommand = new RelayCommand(DeleteSelectedElement);
        EditorHeader = Properties.Resources.StringsList + @" " + controlName;

        #endregion //fill elements
    }

    /// <summary>
    /// Returns 0, the no-transition entry, for a null transition or an unmatched target. Because of
    /// the inserted default entry, a target matching the second screen of validTransitions yields
    /// index 2.
    /// </summary>
    private int GetScreenIndex(DeviceActions.DeviceActionWithScreenTransition transition)
    {
        if (transition == null)
        {
            return 0;
        }

        int index = ValidTransitions.FindIndex(item => item.Screen?.ScreenModel.Id == transition.TargetId);

        return GetNonNegativeIndex(index);

        int GetNonNegativeIndex(int index)
        {
            return index >= 0 ? index : 0;
        }
    }

    public string EditorHeader { get; }

    #region commands

    public ICommand AddNewElementCommand { get; }

    public ICommand DeleteSelectedElementCommand { get; }

    #endregion //commands

    #region public

    public MenuElementViewModel SelectedElement
    {
        get => _selectedElement;
        set
        {
            _selectedElement = value;
            OnPropertyChanged(nameof(SelectedElement));
                
        }
    }

    #endregion //public
        
    #region command implementations

    private void AddNewElement()
    {
        if (CanAddNewElement)
        {
            Elements.Add(new MenuElementViewModel(Properties.Resources.DefaultMenuElementName, default, default, _variableSelector, this));
        }
        else
        {
            // The warning text is formatted with the same limit of 128 that CanAddNewElement
            // enforces.
            var message = string.Format(Properties.Resources.StringsCountCantBeMoreThan, 128);
            _dialogMessageService.Show(message, Properties.Resources.AddingNewStringError, MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }

    /// <summary>
    /// With 127 rows one more may be added, reaching the maximum of 128.
    /// </summary>
    private bool CanAddNewElement => Elements.Count < 128;

    private void DeleteSelectedElement()
    {
        Elements.Remove(SelectedElement);

        // Deleting the last row leaves a fresh default row, so the editor never returns an empty
        // list from this command.
        if (!Elements.Any())
        {
            Elements.Add(new MenuElementViewModel(Properties.Resources.DefaultMenuElementName, default, default, _variableSelector, this));
        }
    }

    /// <summary>
    /// The index must be within ValidTransitions; an out-of-range value makes the List indexer
    /// throw.
    /// </summary>
    public string SelectMenuTextByElementIndex(int index)
    {
       return ValidTransitions[index].Name;
    }

    #endregion //command implementations
}
