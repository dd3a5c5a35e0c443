using System.Collections.Generic;

namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Строковая группа.
    /// </summary>
    public interface IStringGroup : IGroupValue
    {

        /// <summary>
        /// Элементы строковой группы.
        /// </summary>
        IEnumerable<IStringGroupItem> Strings { get; }
    }
}
