using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    /// <summary>
    /// форматтер для форматирования групп строк
    /// </summary>
    internal class StringGroupFormatter:IObjectFormatter<IStringGroup>
    {
        /// <summary>
        /// форматтер элементов групп строк
        /// </summary>
        private readonly IObjectFormatter<IStringGroupItem> _stringGroupItemFormatter;
        /// <summary>
        /// получатель уникальных id форматированных объектов
        /// </summary>
        private readonly IIdGenerator _generator;
        /// <summary>
        /// преобразователь типов
        /// </summary>
        private readonly Dictionary<Type, Func<object, ICommonVisualizationEntitiesManager, byte[]>> _typeConverters;
        /// <summary>
        /// версия бинарного формата
        /// </summary>
        private readonly int _formatVersion;

        /// <summary>
        /// конструктор форматтера групп строк
        /// </summary>
        /// <param name="stringFormatter">форматтер элементов групп строк</param>
        /// <param name="generator">получатель уникальных id строк</param>
        /// <param name="typeConverters">преобразователь типов</param>
        /// <param name="formatVersion">версия бинарного формата</param>
        public StringGroupFormatter(IObjectFormatter<IStringGroupItem> stringFormatter, IIdGenerator generator, Dictionary<Type, Func<object, ICommonVisualizationEntitiesManager, byte[]>> typeConverters, int formatVersion = 1)
        {
            // The item formatter and the id generator are required and rejected when null; the
            // type converter table is stored as given.
            _stringGroupItemFormatter = stringFormatter ?? throw new ArgumentNullException(nameof(stringFormatter));
            _generator = generator??throw new ArgumentNullException(nameof(generator));
            _typeConverters = typeConverters;
            _formatVersion = formatVersion;
        }


        /// <summary>
        /// конвертация группы строк индикатора в бинарный формат .otp
        /// </summary>
        /// <param name="valueToFormat">конвертируемая группа строк индикатора</param>
        /// <returns>объект FormatObject, представляющий бинарный формат .otp для конвертированной группы строк</returns>
        public FormatObject MakeFormattedObject(IStringGroup valueToFormat)
        {
            // A null group is rejected before any id is drawn, so a failed call consumes no id.
            if (valueToFormat == null) throw new ArgumentNullException(nameof(valueToFormat));

            // The strings are materialised once, so the child objects and the joined text
            // attribute below come from the same sequence in the same order.
            List<IStringGroupItem> strings = valueToFormat.Strings.ToList();
            // Each item is formatted before the group's own id is requested, so every child id is
            // drawn before the parent id.
            List<FormatObject> children = strings.Select(_stringGroupItemFormatter.MakeFormattedObject).ToList();
            // Attribute 1 is a byte constant 0. Attribute 2 holds all item strings joined with a
            // newline. For example, "On" and "Off" give "On\nOff". A group with no strings gives an
            // empty text.
            List<FormatAttribute> attributes = new List<FormatAttribute>
            {
                new FormatAttribute(1,
                AttributeFormatter.ValueTypeAndAttributeToSingleByte(
                        1,
                        AttributeFormatter.GetValueTypeBinary(typeof(byte))),
                    ((byte)0).ToFormat()),
                new FormatAttribute(2,
                 AttributeFormatter.ValueTypeAndAttributeToSingleByte(
                        1,
                        AttributeFormatter.GetValueTypeBinary(typeof(string))),
                    _typeConverters[typeof(string)]
                        .Invoke(string.Join("\n", strings.Select(s => s.StringValue)), null))
            };

            // The object type code for a string group is 0xFD.
            return new FormatObject(children, attributes, 0xFD, _generator.GetNextId());

        }
    }
}
