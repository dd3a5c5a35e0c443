using System.FastExtensions;

namespace Jalmenex.DeviceContainersVer2
{
    /// <summary>
    /// Задаёт общий интерфейс для спецификации узлов.
    /// </summary>
    public interface IDescriptionNodeSpecification
    {
        /// <summary>
        /// Проверяет, соответствует ли узел данной спецификации (предикат).
        /// </summary>
        /// <param name="node">Проверяемый узел.</param>
        /// <returns>Истина, если узел соответствует спецификации.</returns>
        bool IsSatisfied(DescriptionItem node);
    }
}
