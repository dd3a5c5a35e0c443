/*
 * Holds a visualization's style set: a modification label, the general style parameters, the
 * per-control styles and the currently selected control style. When no control style is selected,
 * the general style is the one being previewed.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles;

internal sealed class VisualizationStyleViewModel : ObservableRecipient
{
    private ControlStyleViewModel? _selectedControlStyle;

    public VisualizationStyleViewModel(
        Guid modificationLabel,
        StyleParametersViewModel generalStyle,
        IReadOnlyList<ControlStyleViewModel> controlStyles)
    {
        ModificationLabel = modificationLabel;
        // A null style parameters object or control style list throws ArgumentNullException, so
        // neither property is ever null.
        StyleParameters = generalStyle ?? throw new ArgumentNullException(nameof(generalStyle));
        ControlStyles = controlStyles ?? throw new ArgumentNullException(nameof(controlStyles));
    }

    public Guid ModificationLabel { get; set; }

    public StyleParametersViewModel StyleParameters { get; }

    public IReadOnlyList<ControlStyleViewModel> ControlStyles { get; }

    public ControlStyleViewModel? SelectedControlStyle
    {
        get => _selectedControlStyle;
        set
        {
            _selectedControlStyle = value;
            OnPropertyChanged();
            // IsGeneralPreview is derived from the selection, so it must be re-announced whenever
            // the selection changes.
            OnPropertyChanged(nameof(IsGeneralPreview));
        }
    }

    public bool IsGeneralPreview => SelectedControlStyle is null;
}
