using Jalmenex.InputOutputModule.Models;

namespace Jalmenex.InputOutputModule.Serialization
{
    /// <summary>
    /// Сериалозуемая модель аналогового выхода
    /// </summary>
    public sealed class AnalogOutputStoreModel
    {
        /// <summary>
        /// Примечания
        /// </summary>
        public string Comment { get; init; }

        /// <summary>
        /// Создает сериализуемую модель из снимка модели аналогового выхода
        /// </summary>
        /// <param name="snapshot">Снимок модели аналогового выхода</param>
        /// <returns>Сериализуемую модель</returns>
        internal static AnalogOutputStoreModel From(AnalogOutputModelSnapshot snapshot) =>
            new()
            {
                Comment = snapshot.Comment,
            };
    }
}
