using Jalmenex.InputOutputModule.ElementProperties;
using Jalmenex.InputOutputModule.Models;

namespace Jalmenex.InputOutputModule.Serialization
{
    /// <summary>
    /// Сериализуемая модель ШИМ-выхода
    /// </summary>
    public class PwmAnalogOutputStoreModel
    {
        /// <summary>
        /// Номер параметра
        /// </summary>
        public int ParameterIndex { get; init; }

        /// <summary>
        /// Тип выхода
        /// </summary>
        public ModeDiscreteOutput OutputMode { get; init; }

        /// <summary>
        /// Период ШИМ (%)
        /// </summary>
        public int PwmPeriod { get; init; }

        /// <summary>
        /// Минимальный импульс ШИМ (%)
        /// </summary>
        public int PwmMinImpulse { get; init; }

        /// <summary>
        /// Примечания
        /// </summary>
        public string Comment { get; init; }

        /// <summary>
        /// Создает сериализуемую модель из снимка модели ШИМ-выхода
        /// </summary>
        /// <param name="snapshot">Снимок модели ШИМ-выхода</param>
        /// <returns>Сериализуемую модель</returns>
        internal static PwmAnalogOutputStoreModel From(PwmAnalogOutputModelSnapshot snapshot) =>
            new()
            {
                ParameterIndex = snapshot.ParameterIndex,
                OutputMode = snapshot.OutputMode,
                PwmPeriod = snapshot.PwmPeriod,
                PwmMinImpulse = snapshot.PwmMinImpulse,
                Comment = snapshot.Comment,
            };
    }
}
