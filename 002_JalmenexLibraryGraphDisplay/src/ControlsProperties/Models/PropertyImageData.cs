/*
 * Property element holding image data for a control, edited through the image selector and shown
 * by name. Both constructors start from an empty ImageData. GetImageHashes reports the hash of the
 * current image.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.ImageSelection;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;

[Serializable]
public sealed class PropertyImageData : BasePropertyElement, IImageDataProperty
{
    public PropertyImageData(string name, VariableType typeProperty) : base(name, typeProperty)
    {
        _value = new ImageData();
    }

    public PropertyImageData(BasePropertyElement other) : base(other)
    {
        _value = new ImageData();
    }

    [Editor(typeof(ImageEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [TypeConverter(typeof(ImagePathToNameConverter))]
    public override object? Value
    {
        get => _value;
        set => SetValue(value);
    }

    [Browsable(false)]
    public ImageData ImageData => Value as ImageData ?? new ImageData();

    public IEnumerable<string> GetImageHashes()
    {
        // Yields zero or one hash. A missing hash gives an empty sequence, and ImageData is read
        // again for the yielded value.
        if (ImageData.ImageHash is null)
        {
            yield break;
        }
        yield return ImageData.ImageHash;
    }
}
