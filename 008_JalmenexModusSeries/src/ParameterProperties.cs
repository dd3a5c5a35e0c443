using System.Collections.Generic;
using System.ComponentModel;
using Jalmenex.ExternalInterfaces;
using Jalmenex.General;
using Jalmenex.ExternalInterfaces.TypeConverters;

namespace Jalmenex.ModusSeries;

/// <summary>
/// A list of parameter properties. Provides list based value converter.
/// </summary>
[TypeConverter(typeof(ListTypeConverter))]
public class ParameterProperties : List<IParameterInfoEx>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ParameterProperties"/> class.
    /// </summary>
    /// <param name="collection">The parameters to copy into the list.</param>
    public ParameterProperties(IEnumerable<IParameterInfoEx> collection)
        : base(collection)
    {
    }
}
