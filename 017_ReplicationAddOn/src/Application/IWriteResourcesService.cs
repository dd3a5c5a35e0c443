using System.Collections.Generic;
using System.Threading.Tasks;
using Expressions;

namespace ReplicationAddOn.Application
{
    /// <summary>
    /// Служба сеанса записи сервисов.
    /// </summary>
    public interface IWriteResourcesService
    {
        /// <summary>
        /// Прогрузить сборку проекта.
        /// </summary>
        void BuildProject();

        /// <summary>
        /// Записать ресурсы мастера вместе с дополнительными файлами.
        /// </summary>
        /// <param name="frameStream">Потоки фреймов.</param>
        /// <param name="additionalFiles">Дополнительные файлы.</param>
        /// <param name="resultFile">Результатирующий файл.</param>
        /// <param name="compiler">Сборщик компиляции.</param>
        /// <param name="resourcesSerializer">Сериализатор ресурсов.</param>
        /// <param name="errorStreamOut">Поток вывода ошибок.</param>
        Task<bool> WriteUserProgramWithAdditionalFiles(
            byte[] frameStream, 
            IEnumerable<AdditionalFile> additionalFiles, 
            string resultFile,
            IUtiliteCompiler compiler,
            IResourcesSerializer resourcesSerializer,
            IMessageStreamOut errorStreamOut);

        /// <summary>
        /// Записать программу пользователя во временное хранилище.
        /// </summary>
        /// <param name="frameStream">Потоки фреймов.</param>
        /// <param name="fileResources">Файл ресурсов для мастера.</param>
        /// <param name="compiler">Сборщик компиляции.</param>
        /// <param name="resourcesSerializer">Сериализатор ресурсов.</param>
        /// <param name="errorStreamOut">Поток вывода ошибок.</param>
        Task<bool> WriteUserProgram(
            byte[] frameStream,
            string fileResources,
            IUtiliteCompiler compiler,
            IResourcesSerializer resourcesSerializer,
            IMessageStreamOut errorStreamOut);
    }
}
