/*
 * Contract for deciding whether two bitmaps count as equal, by a rule the implementer chooses.
 */
using System.Drawing;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    public interface IImageComparer
    {
        bool ArEqual(Bitmap image1, Bitmap image2);
    }
}
