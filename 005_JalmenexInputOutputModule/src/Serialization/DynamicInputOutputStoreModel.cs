using System.Linq;
using Jalmenex.InputOutputModule.Models;
using Jalmenex.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;

namespace Jalmenex.InputOutputModule.Serialization
{
    /// <summary>
    /// Сериализуемая модель динамических входов/выходов
    /// </summary>
    public class DynamicInputOutputStoreModel
    {
        /// <summary>
        /// Модели используемых параметров
        /// </summary>
        public ParameterStoreModel[] ParameterModels { get; init; }
        /// <summary>
        /// Идентификатор входа/выхода
        /// </summary>
        public InputOutputIdentificatorStoreModel InputOutputIdentificator { get; init; }
        /// <summary>
        /// Комментарии
        /// </summary>
        public string Comment { get; init; }

        /// <summary>
        /// Создает сериализуемую модель из экземпляра <see cref="DynamicInputOutputModel"/>
        /// </summary>
        /// <param name="model">Модель динамического входа/выхода</param>
        /// <returns>Сериализуемая модель</returns>
        public static DynamicInputOutputStoreModel From(DynamicInputOutputModel model) =>
            new()
            {
                ParameterModels = model.ParameterModels.Cast<ParameterModel>().Select(InputOutputTranslator.To).ToArray(),
                InputOutputIdentificator = InputOutputIdentificatorStoreModel.From(model.InputOutputIdentificator),
                Comment = model.Comment,

            };
    }
}
