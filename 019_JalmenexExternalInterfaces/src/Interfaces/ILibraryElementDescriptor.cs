/*
 * Describes a library element with icon, thumbnail, title and description, plus a cloneable
 * prototype to copy from.
 */
using System;
using System.Drawing;

namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface ILibraryElementDescriptor
{
    Image IconImage { get; }

    Image ThumbnailImage { get; }

    string LibraryELementTitle { get; }

    string LibraryElementDescription { get; }

    ICloneable Prototype { get; }
}
