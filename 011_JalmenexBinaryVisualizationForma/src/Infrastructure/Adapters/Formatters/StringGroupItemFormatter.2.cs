using System;
using System.Collections.Generic;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    /// <summary>
    /// форматтер для форматирования строк группы строк
    /// </summary>
    internal class StringGroupItemFormatter:IObjectFormatter<IStringGroupItem>
    {
        /// <summary>
        /// получатель уникальных id форматированных объектов
        /// </summary>
        private readonly IIdGenerator _generator;

        /// <summary>
        /// конструктор форматтера строк группы строк
        /// </summary>
        /// <param name="generator">получатель уникальных id строк</param>
        public StringGroupItemFormatter(IIdGenerator generator)
        {
            _generator= generator??throw new ArgumentNullException(nameof(generator));
        }

        /// <summary>
        /// конвертация строки из одной из групп строк индикатора в бинарный формат .otp
        /// </summary>
        /// <param name="valueToFormat">конвертируемая строка группы строк индикатора</param>
        /// <returns>объект FormatObject, представляющий бинарный формат .otp для конвертированной строки</returns>
        public FormatObject MakeFormattedObject(IStringGroupItem valueToFormat)
        {
            // Attribute 1 is a byte constant 1, written the same way for every item.
            FormatAttribute condition = new FormatAttribute(1,
                AttributeFormatter.ValueTypeAndAttributeToSingleByte(
                    1,
                    AttributeFormatter.GetValueTypeBinary(typeof(byte))),
                ((byte)1).ToFormat());
            // Attribute 3 is written as a uint type and carries the item's BindedVariableValue.
            FormatAttribute text = new FormatAttribute(3,
                AttributeFormatter.ValueTypeAndAttributeToSingleByte(
                    1,
                    AttributeFormatter.GetValueTypeBinary(typeof(uint))),
                valueToFormat.BindedVariableValue.ToFormat());
            List<FormatAttribute> attributes = new List<FormatAttribute>() { condition, text };

            // A string item has no children and uses object type code 0x0A; its id comes from the
            // generator on every call.
            return new FormatObject(new List<FormatObject>(), attributes, 0x0A, _generator.GetNextId());
        }
    }
}
