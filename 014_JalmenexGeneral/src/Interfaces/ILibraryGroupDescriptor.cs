/*
 * Describes a named library group with large and small images and the element descriptors it
 * contains.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Jalmenex.General.Interfaces
{
    public interface ILibraryGroupDescriptor
    {
        string Name { get; }

        Bitmap Image { get; }

        Bitmap SmallImage { get; }

        IEnumerable<ILibraryElementDescriptor> GetChildren();
    }
}
