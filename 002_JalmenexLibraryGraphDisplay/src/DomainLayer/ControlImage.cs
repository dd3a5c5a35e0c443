/*
 * Pairs a source bitmap with a control identifier; both are set at construction and are read-only.
 */
using System;
using System.Drawing;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer
{
    public class ControlImage
    {
        public ControlImage(Bitmap image, Guid controlId)
        {
            SourceImage = image;
            ControlId = controlId;
        }

        public Bitmap SourceImage { get; }

        public Guid ControlId { get; }
    }
}
