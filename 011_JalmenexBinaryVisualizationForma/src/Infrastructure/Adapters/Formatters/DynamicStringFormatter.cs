/*
 * Builds a leaf format object of type String for a dynamic string, with no children and two
 * constant-value attributes: a byte string-type set to StaticString and a uint holding the bound
 * variable value. Each call takes a fresh id from the injected generator, so formatting the same
 * string twice gives two different ids.
 */
using System;
using Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters;
using Jalmenex.BinaryVisualizationFormat.Domain.Constants;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;
using IIdGenerator = Jalmenex.BinaryVisualizationFormat.Domain.IIdGenerator;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    class DynamicStringFormatter: IObjectFormatter<IDynamicString>
    {
        private readonly IIdGenerator _generator;

        public DynamicStringFormatter(IIdGenerator generator)
        {
            _generator = generator ?? throw new ArgumentNullException(nameof(generator));
        }

        public FormatObject MakeFormattedObject(IDynamicString valueToFormat)
        {
            // The second argument packs the constant-value attribute kind and the byte value type
            // into one byte.
            var stringType = new FormatAttribute(StringAttributeId.StringType,
                AttributeFormatter.ValueTypeAndAttributeToSingleByte(AttributeFormatter.ConstantValueAttributeType, AttributeFormatter.GetValueTypeBinary(typeof(byte))),
                StringType.StaticString.ToFormat());
            
            var stringInfo = new FormatAttribute(StringAttributeId.VariableValue,
                AttributeFormatter.ValueTypeAndAttributeToSingleByte(AttributeFormatter.ConstantValueAttributeType, AttributeFormatter.GetValueTypeBinary(typeof(uint))),
                valueToFormat.BindedVariableValue.ToFormat());
            
            // Attribute order is the string type first, then the variable value.
            var attributes = new System.Collections.Generic.List<FormatAttribute>(){stringType, stringInfo};
                
            return new FormatObject(new System.Collections.Generic.List<FormatObject>(), attributes, VisualObjectTypeId.String, _generator.GetNextId());
        }
    }
}
