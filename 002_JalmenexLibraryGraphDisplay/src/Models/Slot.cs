/*
 * Serializable layout slot with position, size, image and the list of element type names it
 * accepts.
 */
using Jalmenex.LibraryGraphDisplay.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.Models
{
    [Serializable]
    public class Slot : ISlot
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public string ImagePath { get; set; }
        public int ElementsWidth { get; set; }
        public bool IsEditable { get; set; }
        public List<string> ValidElements { get; set; }
        public int Id { get; set; }
        public string UserFriendlyName { get; set; }

        public bool ElementTypeValidForSlot(string type)
        {
           // Matching ignores case, and the result is true only when exactly one entry matches.
           // For example, a list holding both "Button" and "button" yields false for "BUTTON". A
           // null ValidElements throws.
           int count = ValidElements.
                Where(e => e.Equals(type, StringComparison.OrdinalIgnoreCase)).
                Count();

            return count == 1;
        }
    }
}
