using System.Collections.Generic;

namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Группа параметров.
    /// </summary>
    public interface IParameterGroup : IGroupValue
    {

        /// <summary>
        /// Параметры.
        /// </summary>
        IEnumerable<IParameter> GetParameters();
    }
}
