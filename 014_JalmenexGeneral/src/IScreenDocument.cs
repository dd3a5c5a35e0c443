/*
 * Extends IDocument for screens with byte serialization, its control elements, and an
 * asynchronously produced bitmap.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Drawing;

namespace Jalmenex.General
{
    public interface IScreenDocument : IDocument
    {
        byte[] Serialize();

        IEnumerable<IControlElement> GetControlElements();

        Task<Bitmap> GetScreenShoot();

    }
}
