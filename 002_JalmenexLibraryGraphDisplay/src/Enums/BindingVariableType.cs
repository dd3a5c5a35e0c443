using Jalmenex.LibraryGraphDisplay.Classes;

namespace Jalmenex.LibraryGraphDisplay.Enums
{
    /// <summary>
    /// Stored as a byte, so new members must stay within 0 to 255; Integer is pinned to 0.
    /// </summary>
    internal enum BindingVariableType : byte
    {
        /// <summary>
        /// Integer binding variable
        /// </summary>        
        [LocalizableDescription("Integer")]
        Integer=0,

        /// <summary>
        /// Float binding-variable        
        /// </summary>
        [LocalizableDescription("Float")]
        Float
    }
}
