/*
 * Describes a library entry: a ControlModel prototype with its title, group and description, and
 * icon and thumbnail images taken from the assembly resources, falling back to a default control
 * image.
 */
using System;
using System.Drawing;
using System.Resources;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.Models
{
    public class LibraryElement
    {
        public LibraryElement(ControlModel control, string title, string groupName, string description, string imageName = null)
        {
            Prototype = control;

            if (imageName != null)
            {
                // The named object is looked up in the Resources resource set; if the name is
                // absent or the object is not a Bitmap, both images use ControlImage.
                var rm = new ResourceManager(typeof(Resources));
                var image = rm.GetObject(imageName) as Bitmap;
                IconImage = image ?? Resources.ControlImage;
                ThumbnailImage = image ?? Resources.ControlImage;
            }
            else
            {
                IconImage = Resources.ControlImage;
                ThumbnailImage = Resources.ControlImage;
            }

            GroupName = groupName;
            LibraryELementTitle = title;
            LibraryElementDescription = description;
        }

        public System.Drawing.Image IconImage { get; }

        public System.Drawing.Image ThumbnailImage { get; }

        public string LibraryELementTitle { get; }

        public string LibraryElementDescription { get; }

        public ICloneable Prototype { get; }

        public string GroupName { get; }
    }
}
