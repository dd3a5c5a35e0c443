/*
 * Declares a contract for drawing one visual object, picked by integer id, into a Bitmap.
 */
using System.Drawing;

namespace Jalmenex.General.Interfaces
{
    public interface IDeviceDisplayRenderer
    {
        Bitmap DrawVisualObject(int idVisualObject, IVisualPropertiesHost propertiesHost);
    }
}
