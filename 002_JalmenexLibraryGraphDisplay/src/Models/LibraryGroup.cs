/*
 * An immutable named group of library elements with a large and a small bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Jalmenex.LibraryGraphDisplay.Models
{
    public class LibraryGroup : ICloneable
    {
        public LibraryGroup(Bitmap image, Bitmap smallImage, string name, IEnumerable<LibraryElement> children)
        {
            Image = image;
            SmallImage = smallImage;
            Name = name;
            this.Children = children;
        }

        /// <summary>
        /// Copy constructor used by Clone; the copy shares the original's Children sequence and
        /// bitmaps, so the clone is shallow.
        /// </summary>
        private LibraryGroup(LibraryGroup originGroup)
        {
            Children = originGroup.Children;
            Image = originGroup.Image;
            SmallImage = originGroup.SmallImage;
            Name = originGroup.Name;
        }

        /// <summary>
        /// Returns this same instance, not a copy; Clone is the way to get a new object.
        /// </summary>
        public ICloneable Prototype => this;

        public object Clone()
        {
            return new LibraryGroup(this);
        }

        public string Name { get; }

        public Bitmap Image { get; }

        public Bitmap SmallImage { get; }

        public IEnumerable<LibraryElement> Children { get; }
    }
}
