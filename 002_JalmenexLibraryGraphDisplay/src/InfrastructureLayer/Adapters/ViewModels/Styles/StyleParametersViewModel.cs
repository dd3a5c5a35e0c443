/*
 * Wraps a style's property list and exposes the style's name, background colour and modified
 * state. The constructor finds the required Name property and an optional BackgroundColor
 * property, then subscribes to their change events. Their Value and ColorValue changes are
 * re-raised as Name and BackgroundColor changes, so bindings to this object follow edits made to
 * the individual properties.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Jalmenex.LibraryGraphDisplay.Converters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles;

internal sealed class StyleParametersViewModel : ObservableRecipient
{
    private readonly StringStylePropertyViewModel _namePropertyViewModel;
    private readonly ColorStylePropertyViewModel? _backgroundColorPropertyViewModel;

    public StyleParametersViewModel(IReadOnlyList<StylePropertyViewModel> properties)
    {
        Properties = properties ?? throw new ArgumentNullException(nameof(properties));
        // First throws InvalidOperationException when no string property is named Name, so every
        // list passed here must contain one.
        _namePropertyViewModel = properties
                                     .OfType<StringStylePropertyViewModel>()
                                     .First(item => item.Name == "Name");

        _backgroundColorPropertyViewModel = properties
                                                .OfType<ColorStylePropertyViewModel>()
                                                .FirstOrDefault(item => item.Name == "BackgroundColor");

        _namePropertyViewModel.PropertyChanged += OnNamePropertyChanged;
        if (_backgroundColorPropertyViewModel is not null)
        {
            _backgroundColorPropertyViewModel.PropertyChanged += OnBackgroundColorPropertyChanged;
        }
    }

    public string Name => _namePropertyViewModel.Value;

    /// <summary>
    /// White is used when the style has no BackgroundColor property.
    /// </summary>
    public Color BackgroundColor =>
        _backgroundColorPropertyViewModel is null
            ? Colors.White
            : ColorsConverter.ToMediaColor(_backgroundColorPropertyViewModel.ColorValue);

    public IReadOnlyList<StylePropertyViewModel> Properties { get; }

    /// <summary>
    /// Computed on each read and never announced through PropertyChanged. It is true if any
    /// property changed since that property's last reset.
    /// </summary>
    public bool IsModified => Properties.Any(item => item.IsModified);

    internal void ResetModified()
    {
        foreach (var property in Properties)
        {
            property.ResetModified();
        }
    }

    /// <summary>
    /// Other notifications from the Name property, such as DisplayValue or IsApplied, are ignored.
    /// </summary>
    private void OnNamePropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName != nameof(StringStylePropertyViewModel.Value))
        {
            return;
        }

        OnPropertyChanged(nameof(Name));
    }

    private void OnBackgroundColorPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName != nameof(ColorStylePropertyViewModel.ColorValue))
        {
            return;
        }

        OnPropertyChanged(nameof(BackgroundColor));
    }
}
