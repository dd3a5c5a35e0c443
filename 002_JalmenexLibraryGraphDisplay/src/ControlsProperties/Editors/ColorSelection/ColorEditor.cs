using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Jalmenex.LibraryGraphDisplay.Converters;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.ColorSelection;

/// <summary>
/// Picks an ARGB color (a long) in the color dialog; Cancel keeps the value.
/// </summary>
internal sealed class ColorEditor : UITypeEditor
{
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext? context) => UITypeEditorEditStyle.Modal;

    public override object? EditValue(ITypeDescriptorContext? context, IServiceProvider? provider, object? value)
    {
        using var dialog = new ColorDialog { Color = ColorsConverter.ToDrawingColor(Convert.ToInt64(value)), FullOpen = true };
        return dialog.ShowDialog() == DialogResult.OK ? ColorsConverter.ToLong(dialog.Color) : value;
    }
}
