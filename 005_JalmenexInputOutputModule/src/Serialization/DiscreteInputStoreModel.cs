using Jalmenex.InputOutputModule.Models;

namespace Jalmenex.InputOutputModule.Serialization
{
    /// <summary>
    /// Сериализуемая модель дискретного входа
    /// </summary>
    public class DiscreteInputStoreModel
    {
        /// <summary>
        /// Фильтр
        /// </summary>
        public int Filter { get; init; }

        /// <summary>
        /// Примечания
        /// </summary>
        public string Comment { get; init; }

        /// <summary>
        /// Индекс параметра
        /// </summary>
        public int ParameterIndex { get; init; }

        /// <summary>
        /// Указывает, использовать ли фильтр
        /// </summary>
        public bool IsFilter { get; init; }

        /// <summary>
        /// Создает экземпляр <see cref="DiscreteInputStoreModel"/> из снимка модели дискретного входа
        /// </summary>
        /// <param name="snapshot">Снимок модели дискретного входа</param>
        /// <returns>Сериализуемая модель</returns>
        internal static DiscreteInputStoreModel From(DiscreteInputModelSnapshot snapshot) =>
            new()
            {
                Filter = snapshot.Filter,
                Comment = snapshot.Comment,
                ParameterIndex = snapshot.ParameterIndex,
                IsFilter = snapshot.IsFilter,
            };
    }
}
