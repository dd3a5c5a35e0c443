using System.Drawing;
using Nevron.Diagram;
using Nevron.GraphicsCore;

namespace Jalmenex.Visualization.Domain.Series200;

/// <summary>
/// The picture on a transition's connector: a rectangle of the bitmap's size filled with it.
/// </summary>
internal static class TransitionImageShapeFactory
{
    internal static NRectangleShape Create(Bitmap bitmap, NPointF location, string name)
        => new(location.X, location.Y, bitmap.Width, bitmap.Height)
        {
            Name = name,
            Style = new NStyle { FillStyle = new NImageFillStyle(bitmap) },
            Protection = new NAbilities(AbilitiesMask.All),
            InteractionStyle = new NInteractionStyle(InteractionStyleMask.None),
        };
}
