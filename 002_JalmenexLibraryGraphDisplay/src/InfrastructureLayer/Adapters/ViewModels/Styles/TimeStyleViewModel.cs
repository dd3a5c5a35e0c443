/*
 * Supplies the text shown for a time style. Text is formatted through a shared TimeStringFormatter
 * using the style's DateTimeStyle value, falling back to MonthYear when the style has none.
 */
using Jalmenex.LibraryGraphDisplay.Enums;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.TextFormatters;
using System.Collections.Generic;
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles;

internal sealed class TimeStyleViewModel : VariableEditorStyleViewModel
{
    private static readonly TimeStringFormatter TimeFormatter = new ();

    public TimeStyleViewModel(
        string controlType,
        string displayName,
        string description,
        string imageResourceName,
        Size? defaultSize,
        IReadOnlyList<StylePropertyViewModel> properties,
        bool isApplied)
        : base(
            controlType,
            displayName,
            description,
            imageResourceName,
            defaultSize,
            properties,
            isApplied)
    {
    }

    /// <summary>
    /// Re-evaluated on every read, so it always reflects the current DateTimeStyle value.
    /// </summary>
    public override string Text =>
        TimeFormatter.Format(FindEnumValue("DateTimeStyle", DateTimeExtendedStyle.MonthYear));
}
