/*
 * Provides a modal property-grid editor that lets the user pick an image file. It resolves a
 * load-image service from the decorated property-grid instance and runs that service's file
 * dialog. On success it replaces the value with a new image record holding the path, hash and
 * original size. If the pick fails or is cancelled, the incoming value is returned as it was.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.ImageSelection;

internal class ImageEditor : UITypeEditor
{

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext? context)
    {
        return UITypeEditorEditStyle.Modal;
    }

    [return: NotNullIfNotNull("value")]
    public override object? EditValue(ITypeDescriptorContext? context, IServiceProvider provider, [NotNullIfNotNull("value")] object? value)
    {
        // The host must offer IWindowsFormsEditorService; without it, editing throws instead of
        // opening the dialog.
        if (provider.GetService(typeof(IWindowsFormsEditorService)) is not IWindowsFormsEditorService)
        {
            throw new InvalidOperationException();
        }

        // The as-cast turns an instance of the wrong type into InvalidOperationException rather
        // than InvalidCastException.
        var instance = context.Instance as PropertyGridViewModelDecorator;
        if (instance == null)
        {
            throw new InvalidOperationException();
        }

        var selectImageService = instance.GetDependency<ILoadImageFromFileService>();
        var result = selectImageService.LoadFromDialog();
        if (result.IsSuccess)
        {
            value = new InfrastructureLayer.Adapters.ImageData
            {
                ImagePath = result.Value.ImagePath,
                ImageHash = result.Value.Hash,
                ImageHeight = result.Value.OriginalSize.Height,
                ImageWidth = result.Value.OriginalSize.Width
            };
        }

        // The base UITypeEditor implementation returns the value it is given, so this yields
        // either the new record or the original value.
        return base.EditValue(context, provider, value);
    }
}
