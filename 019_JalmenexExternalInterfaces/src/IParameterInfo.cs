/*
 * Describes one parameter for display in a property grid. The attributes caption Name and Value in
 * Russian, make Name read-only and hide the type and error fields.
 */
using System;
using System.ComponentModel;

namespace Jalmenex.ExternalInterfaces
{
    public interface IParameterInfo
    {
        string GroupName { get; set; }
        [DisplayName("Имя")]
        [ReadOnly(true)]
        string Name { get; set; }
        [DisplayName("Значение")]
        object Value { get; set; }
        [Browsable(false)]
        Type TypeParameter { get; set; }
        [Browsable(false)]
        string Error { get; set; }
        /// <summary>
        /// Limits are held as strings, not typed values.
        /// </summary>
        string MinValue { get; set; }
        string MaxValue { get; set; }
        string Descriptor { get; set; }
    }
   
}
