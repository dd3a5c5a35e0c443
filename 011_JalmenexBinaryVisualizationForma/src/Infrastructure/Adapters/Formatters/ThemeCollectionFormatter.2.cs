using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    /// <summary>
    /// форматный объект для тем
    /// </summary>
    internal class ThemeCollectionFormatter:IObjectFormatter<IEnumerable<IReadOnlyTheme>>
    {

        /// <summary>
        /// форматный объект для темы
        /// </summary>
        private readonly IObjectFormatter<IReadOnlyTheme> _themeFormatter;

        /// <summary>
        /// получатель id форматированных объектов
        /// </summary>
        private readonly IIdGenerator _idGenerator;


        /// <summary>
        /// конструктор форматного объекта для тем
        /// </summary>
        /// <param name="themeFormatter">форматный объект для темы</param>
        /// <param name="idGenerator">получатель id форматированных объектов</param>
        public ThemeCollectionFormatter(IObjectFormatter<IReadOnlyTheme> themeFormatter, IIdGenerator idGenerator)
        {
            // Both the theme formatter and the id generator are required.
            _themeFormatter = themeFormatter ?? throw new ArgumentNullException(nameof(themeFormatter));
            _idGenerator = idGenerator ?? throw new ArgumentNullException(nameof(idGenerator));
        }

        /// <summary>
        /// конвертирует коллекцию тем в бинарный формат .otp
        /// </summary>
        /// <param name="valueToFormat">конвертируемая коллекция тем</param>
        /// <returns>объект FormatObject, представляющий бинарный формат .otp для конвертированной коллекции тем</returns>
        public FormatObject MakeFormattedObject(IEnumerable<IReadOnlyTheme> valueToFormat)
        {
            // Each theme keeps its position in the input sequence. An empty sequence yields a
            // collection with no children.
            List<FormatObject> children = valueToFormat.Select(theme => _themeFormatter.MakeFormattedObject(theme)).ToList();
            // The collection uses type code 254. Its id is drawn from the generator after all
            // themes are formatted.
            return new FormatObject(children, new List<FormatAttribute>(), 254, _idGenerator.GetNextId());
        }
    }
}
