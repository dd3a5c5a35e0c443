/*
 * Contract that rearranges controls across the given graphic screens according to a screen width
 * and height.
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
