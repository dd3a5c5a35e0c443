/*
 * Extends IParameterInfo with the parameter's Type, hidden from grids, and minimum and maximum
 * bounds kept as strings.
 */
using System;
using System.ComponentModel;
using Jalmenex.ExternalInterfaces;

namespace Jalmenex.General
{
    public interface IParameterInfoEx : IParameterInfo
    {
        [Browsable(false)]
        Type TypeParameter { get; set; }

        string MinValue { get; set; }

        string MaxValue { get; set; }
    }
}
