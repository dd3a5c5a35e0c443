using System.Collections.Generic;

namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Группа трендов.
    /// </summary>
    public interface ITrendGroup : IGroupValue
    {

        /// <summary>
        /// Загружает не пустые тренды.
        /// </summary>
        /// <returns>Не пустые тренды.</returns>
        IEnumerable<ITrend> GetNotEmptyTrends();
    }
}
