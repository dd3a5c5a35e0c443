/*
 * Contract for choosing a control's image, either from a given bitmap or as a default, with the
 * screen width and height passed in, and for getting an existing bitmap by control id.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;
using System;
using System.Drawing;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    public interface ISelectImageService
    {
        SelectedImageData SelectFromBitmap(Guid controlId, Bitmap bitmap, uint screenWidth, uint screenHeight);
        SelectedImageData SelectDefaultImage(Guid controlModelGuid, uint screenWidth, uint screenHeight);
        Bitmap SelectExistingImageByControlId(Guid controlId);
    }
}
