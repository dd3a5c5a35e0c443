/*
 * One editable row in the menu elements editor: text, the index of the chosen screen transition
 * and a bound variable. Setting ScreenIndex asks the ISelectMenuElementText owner for that
 * transition's name and overwrites Text with it. An empty name falls back to the default element
 * name. SelectVariableCommand lets the user pick a variable of the user-page type only.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.ButtonsActions;
using Jalmenex.LibraryGraphDisplay.Properties;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

internal sealed class MenuElementViewModel : ObservableRecipient
{
    #region private

    private string _text;
    private int _selectedIndex;
    private readonly IVariableSelector _variableSelector;
    private readonly ISelectMenuElementText _selectMenuElementText;
    private readonly IEnumerable<VariableType> _allowedTypes;

    #endregion //private

    public MenuElementViewModel(
        string text,
        int screenIndex,
        IVariable variable,
        IVariableSelector variableSelector,
        ISelectMenuElementText selectMenuElementText)
    {
        _text = text;
        // The backing field is set directly so the initial index does not overwrite the supplied
        // text, as the ScreenIndex setter would.
        _selectedIndex = screenIndex;
        Variable = variable;
        _variableSelector = variableSelector;
        // The text selector is required because every ScreenIndex change calls it.
        _selectMenuElementText = selectMenuElementText ?? throw new ArgumentNullException(nameof(selectMenuElementText));

        _allowedTypes = new List<VariableType> { VariableType.UserPageVariable };

        #region commands

        SelectVariableCommand = new RelayCommand(SelectVariable);

        #endregion //commands
    }

    #region public

    public string Text
    {
        get => _text;
        set
        {
            _text = value;
            OnPropertyChanged(nameof(Text));
            OnPropertyChanged(nameof(DisplayedText));
        }
    }

    /// <summary>
    /// Line breaks become spaces for single-line display; on Windows "Open\r\nfile" shows as "Open
    /// file".
    /// </summary>
    public string DisplayedText => _text.Replace(System.Environment.NewLine, " ");

    public int ScreenIndex
    {
        get => _selectedIndex;
        set
        {
            _selectedIndex = value;
            // Text is updated, raising its own notifications, before ScreenIndex itself is
            // announced.
            UpdateTextOnScreenIndexChanged();
            OnPropertyChanged(nameof(ScreenIndex));
        }
    }

    public IVariable Variable { get; private set; }

    #endregion //public

    #region commands

    public ICommand SelectVariableCommand { get; }

    #endregion //commands

    #region command implementations

    private void SelectVariable()
    {
        // The selector receives the current variable along with the allowed types; whatever it
        // returns replaces Variable.
        Variable = _variableSelector.SelectVariable(_allowedTypes, Variable);
        OnPropertyChanged(nameof(Variable));
    }

    #endregion //command implementations

    private void UpdateTextOnScreenIndexChanged()
    {
        string textByIndex = _selectMenuElementText.SelectMenuTextByElementIndex(_selectedIndex);

        Text = !string.IsNullOrEmpty(textByIndex) ? textByIndex : Resources.DefaultMenuElementName;
    }
}
