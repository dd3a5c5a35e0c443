/*
 * Repositions controls on the given screens to fit new screen width and height values.
 */
using Jalmenex.GraphicInterfaces;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    public interface IRearrangeControlsService
    {
        void RearrangeByScreenDimensions(IEnumerable<IGraphicScreen> screens, uint screenWidth, uint screenHeight);
    }
}
