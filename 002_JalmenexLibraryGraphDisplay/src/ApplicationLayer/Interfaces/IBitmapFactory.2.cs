/*
 * Contract that creates a System.Drawing bitmap from a file path.
 */
using System.Drawing;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    public interface IBitmapFactory
    {
        Bitmap CreateBitmap(string path);
    }
}
