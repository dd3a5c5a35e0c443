using System.Text.Json;
using Jalmenex.InputOutputModule.Models;

namespace Jalmenex.InputOutputModule.Serialization
{
    /// <summary>
    /// Сериализуемая модель параметра
    /// </summary>
    public class ParameterStoreModel
    {
        /// <summary>
        /// Сериализованное представления дескриптора параметра
        /// </summary>
        public string SerializedParameterDescription { get; init; }
        /// <summary>
        /// Значение параметра
        /// </summary>
        public object Value { get; init; }


        /// <summary>
        /// Создает сериализуемую модель из экземпляра <see cref="ParameterModel"/>
        /// </summary>
        /// <param name="model">Модель параметра</param>
        /// <returns>Сериализуемая модель</returns>
        public static ParameterStoreModel From(ParameterModel model) =>
            new()
            {
                SerializedParameterDescription = JsonSerializer.Serialize<object>(model.ParameterDescriptor),
                Value = model.ParameterValue,
            };
    }
}
