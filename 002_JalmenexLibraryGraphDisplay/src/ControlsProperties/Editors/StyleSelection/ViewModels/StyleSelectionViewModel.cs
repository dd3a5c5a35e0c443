/*
 * View model behind the style drop-down. It lists every style from the repository and preselects
 * the one matching the group's current style id. It offers two commands: one only sets the group's
 * style id, while the other also applies the style to the group through the application service.
 * Both notify the host when the id changes and then close the drop-down through the callback the
 * editor installs.
 */
namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.StyleSelection.ViewModels;

using ApplicationLayer.Interfaces;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DomainLayer.Styles;
using System.Collections.ObjectModel;
using System.Linq;
using Tree.Models;

public partial class StyleSelectionViewModel : ObservableObject
{
    private readonly UserGroupNode _group;
    private readonly IStyleRepository _styleRepository;
    private readonly IGroupStyleApplicationService _groupStyleApplicationService;
    private readonly IHostProject _host;
    [ObservableProperty]
    private StyleItemViewModel? _selectedStyle;

    /// <exception cref="System.ArgumentNullException"></exception>
    public StyleSelectionViewModel(UserGroupNode group,
        IStyleRepository styleRepository,
        IGroupStyleApplicationService groupStyleApplicationService,
        IHostProject host)
    {
        _group = group ?? throw new System.ArgumentNullException(nameof(group));
        _styleRepository = styleRepository ?? throw new System.ArgumentNullException(nameof(styleRepository));
        _groupStyleApplicationService = groupStyleApplicationService ?? throw new System.ArgumentNullException(nameof(groupStyleApplicationService));
        _host = host ?? throw new System.ArgumentNullException(nameof(host));

        // Each item takes the style's ModificationLabel as its id and its Parameters.Name as its
        // display name.
        Styles = new ObservableCollection<StyleItemViewModel>(_styleRepository.LoadAll().Select(style => new StyleItemViewModel(style.ModificationLabel,
            style.Parameters.Name)));

        // Stays null when no listed style matches, which leaves HasAnySelection false.
        SelectedStyle = Styles.FirstOrDefault(item => item.StyleId == group.StyleId);
    }

    public System.Action? CloseDropDown { get; set; }

    public ObservableCollection<StyleItemViewModel> Styles { get; }

    public bool HasAnySelection => SelectedStyle is not null;

    partial void OnSelectedStyleChanged(StyleItemViewModel? oldValue, StyleItemViewModel? newValue)
    {
        // HasAnySelection is computed, so its change has to be raised here whenever the selection
        // changes.
        OnPropertyChanged(nameof(HasAnySelection));
    }

    [RelayCommand]
    private void ApplyForNew()
    {
        if (SelectedStyle is null)
        {
            return;
        }

        if (_group.StyleId != SelectedStyle.StyleId)
        {
            _group.StyleId = SelectedStyle.StyleId;
            _host.NotifyOnVisualizationChanges(false);
        }

        CloseDropDown?.Invoke();
    }

    [RelayCommand]
    private void ApplyForAll()
    {
        if (SelectedStyle is null)
        {
            return;
        }

        if (_group.StyleId != SelectedStyle.StyleId)
        {
            _group.StyleId = SelectedStyle.StyleId;
            _host.NotifyOnVisualizationChanges(false);
        }

        // Runs even when the group already had this id, unlike the id update above.
        _groupStyleApplicationService.ApplyToGroup(_group, SelectedStyle.StyleId);

        CloseDropDown?.Invoke();
    }
}
