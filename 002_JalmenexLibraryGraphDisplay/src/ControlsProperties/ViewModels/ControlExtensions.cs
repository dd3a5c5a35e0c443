using Jalmenex.GraphicInterfaces;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Gets the property with the specified property name.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="propertyName">Name of the property.</param>
        public static IElementProperty GetProperty(this IControl control, string propertyName)
        {
            // Names match exactly and case-sensitively. Returns the first match when names repeat,
            // and null when none matches.
            return control.Properties.FirstOrDefault(p => p.Name == propertyName);
        }

        /// <summary>
        /// Gets the variable.
        /// </summary>
        /// <param name="control">The instance to act on.</param>
        public static IElementProperty Variable(this IControl control)
        {
            // Looks up the property named "Variable". Returns null when the control has none.
            return control.GetProperty(nameof(Variable));
        }
    }
}
