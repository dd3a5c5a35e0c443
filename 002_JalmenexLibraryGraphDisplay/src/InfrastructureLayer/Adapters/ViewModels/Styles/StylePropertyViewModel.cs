/*
 * Base for one editable style property. It carries a required name and display name, an applied
 * flag with a matching tooltip text, and a modified flag. Subclasses set that flag through
 * MarkAsModified, and it stays set until ResetModified clears it.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Jalmenex.LibraryGraphDisplay.Properties;
using System;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles;

internal abstract class StylePropertyViewModel : ObservableRecipient
{
    private bool _isApplied;

    protected StylePropertyViewModel(
        string name,
        string displayName,
        bool isApplied)
    {
        Name = name ?? throw new ArgumentNullException(nameof(name));
        DisplayName = displayName ?? throw new ArgumentNullException(nameof(displayName));
        _isApplied = isApplied;
    }

    public string Name { get; }

    public string DisplayName { get; }

    public string AppliedTooltip => IsApplied
                                        ? Resources.VisualizationStyleApplied
                                        : Resources.VisualizationStyleNotApplied;

    public bool IsApplied
    {
        get => _isApplied;
        // AppliedTooltip is derived from IsApplied, so its notification is raised as well; the
        // modified flag is set only on an actual change.
        set
        {
            var isModified = _isApplied != value;

            _isApplied = value;
            OnPropertyChanged(nameof(IsApplied));
            OnPropertyChanged(nameof(AppliedTooltip));
            
            if (isModified)
            {
                MarkAsModified();
            }
        }
    }

    /// <summary>
    /// Changes to this flag raise no notification, so readers must query it.
    /// </summary>
    public bool IsModified { get; private set; }

    public abstract string DisplayValue { get; }

    protected void MarkAsModified()
    {
        IsModified = true;
    }

    internal void ResetModified()
    {
        IsModified = false;
    }
}
