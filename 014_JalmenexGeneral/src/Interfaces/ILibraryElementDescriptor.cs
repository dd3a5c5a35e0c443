/*
 * Describes one library entry: icon and thumbnail bitmaps, title, description and a prototype that
 * can be cloned.
 */
using System;
using System.Drawing;

namespace Jalmenex.General.Interfaces
{
    public interface ILibraryElementDescriptor
    {
        Bitmap IconImage { get; }

        Bitmap ThumbnailImage { get; }

        string LibraryELementTitle { get; }

        string LibraryElementDescription { get; }

        ICloneable Prototype { get; }
    }
}
