using Jalmenex.InputOutputModule.Enums;
using Jalmenex.InputOutputModule.Models;

namespace Jalmenex.InputOutputModule.Serialization
{
    /// <summary>
    /// Серилазуемая модель аналогового входа
    /// </summary>
    public class AnalogInputStoreModel
    {
        /// <summary>
        /// Номер параметра
        /// </summary>
        public int ParameterIndex { get; init; }

        /// <summary>
        /// Фильтр
        /// </summary>
        public float Filter { get; init; }

        /// <summary>
        /// "Низкий" порог срабатывания
        /// </summary>
        public float Level0 { get; init; }

        /// <summary>
        /// "Высокий" порог срабатывания
        /// </summary>
        public float Level1 { get; init; }

        /// <summary>
        /// Режим работы
        /// </summary>
        public TypeInputEnum WorkMode { get; init; }

        /// <summary>
        /// Тип датчика
        /// </summary>
        public TypeSensorEnum SensorType { get; init; }

        /// <summary>
        /// Нижний предел шкалы
        /// </summary>
        public float LowLimit { get; init; }

        /// <summary>
        /// Верхний предел шкалы
        /// </summary>
        public float HighLimit { get; init; }

        /// <summary>
        /// Знаков после запятой
        /// </summary>
        public int DotValue { get; init; }

        /// <summary>
        /// Примечания
        /// </summary>
        public string Comment { get; init; }

        /// <summary>
        /// Создает сериализуемую модель из снимка модели аналогового входа
        /// </summary>
        /// <param name="snapshot">Снимок модели аналогового входа</param>
        /// <returns>Сериализуемая модель</returns>
        internal static AnalogInputStoreModel From(AnalogInputModelSnapshot snapshot) =>
            new()
            {
                ParameterIndex = snapshot.ParameterIndex,
                Filter = snapshot.Filter,
                Level0 = snapshot.Level0,
                Level1 = snapshot.Level1,
                WorkMode = snapshot.WorkMode,
                SensorType = snapshot.SensorType,
                LowLimit = snapshot.LowLimit,
                HighLimit = snapshot.HighLimit,
                DotValue = snapshot.DotValue,
                Comment = snapshot.Comment,
            };
    }
}
