using System.Collections.Generic;

namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Менеджер ресурсов компиляции.
    /// </summary>
    public interface ICompilationResourcesManager
    {

        /// <summary>
        /// Добавляет скомпилированный ресурс.
        /// </summary>
        /// <param name="resource">Ресурс.</param>
        /// <param name="resourceTargetAddress">Адрес назначения ресурса.</param>
        /// <param name="resourceName">Имя ресурса.</param>
        void AddCompiledResource(IEnumerable<byte> resource, ushort resourceTargetAddress, string resourceName);

        /// <summary>
        /// Добавляет линк афов к входу/выходу узла экспериментального кода.
        /// </summary>
        /// <param name="variable">Переменная, которую нужно связать с нодой экспфайла.</param>
        /// <param name="containerName">Имя контейнера.</param>
        /// <param name="nodeIndex">Индекс ноды экспфайла.</param>
        /// <param name="isInput">Является ли линк входом.</param>
        void AddVariableLinkToNodeInExpFile(System.Guid variable, string containerName, int nodeIndex, bool isInput);
    }
}
