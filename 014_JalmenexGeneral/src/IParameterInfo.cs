/*
 * Parameter contract with a settable value and error text, shaped for property grids.
 */
using System.ComponentModel;

namespace Jalmenex.General
{
    public interface IParameterInfo
    {
        string GroupName { get; }

        [ReadOnly(true)] 
        string Name { get; }

        object Value { get; set; }

        string Descriptor { get; }

        /// <summary>
        /// Browsable(false) hides Error from property grids.
        /// </summary>
        [Browsable(false)] 
        string Error { get; set; }
    }
}
