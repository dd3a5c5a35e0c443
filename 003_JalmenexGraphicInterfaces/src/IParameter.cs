using Jalmenex.GraphicInterfaces.Enums;

namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Параметр.
    /// </summary>
    public interface IParameter
    {

        /// <summary>
        /// Переменная.
        /// </summary>
        IVariable Variable { get; }

        /// <summary>
        /// Название.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Единица измерения.
        /// </summary>
        string MeasuringUnit { get; }

        /// <summary>
        /// Количество символов.
        /// </summary>
        int? CharactersCount { get; }

        /// <summary>
        /// Количество знаков после запятой.
        /// </summary>
        int? DecimalPlaces { get; }

        /// <summary>
        /// Формат отображения параметра.
        /// </summary>
        ParameterDisplayFormat Format { get; }
        
        /// <summary>
        /// Строковая группа.
        /// </summary>
        IStringGroup StringGroup { get; }

        /// <summary>
        /// Переменная видимости.
        /// </summary>
        IVariable Visibility { get; }

        /// <summary>
        /// Отображать ли нулевые значения.
        /// </summary>
        bool ShowZero { get; }
    }
}
