/*
 * Encodes one dynamic color as a childless node of type 0xEE with two uint attributes: id 0x01
 * holds the bound variable value and id 0x02 the color. Both descriptors pack the constant-value
 * attribute kind with the uint type code. Both payloads come from the uint converter in the shared
 * type-converter map, which is called with a null entities manager.
 */
using JalmenexFormatTreePacker;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;
using System;
using System.Collections.Generic;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    internal sealed class DynamicColorFormatter : IObjectFormatter<IDynamicColor>
    {
        private readonly IIdGenerator _generator;
        private readonly Dictionary<Type, Func<object, ICommonVisualizationEntitiesManager, byte[]>> _typeConverters;
        
        public DynamicColorFormatter(
            IIdGenerator generator,
            Dictionary<Type, Func<object, ICommonVisualizationEntitiesManager, byte[]>> typeConverters)
        {
            _generator = generator;
            _typeConverters = typeConverters;
        }
        
        public FormatObject MakeFormattedObject(IDynamicColor valueToFormat)
        {
            // BoundVariableValue is passed without a cast, so the uint converter receives it boxed
            // in its own type.
            var variableValueAttribute = new FormatAttribute(
                0x01,
                AttributeFormatter.ValueTypeAndAttributeToSingleByte(
                    AttributeFormatter.ConstantValueAttributeType,
                    AttributeFormatter.GetValueTypeBinary(typeof(uint))), 
                _typeConverters[typeof(uint)](valueToFormat.BoundVariableValue, null));
            
            // Color is cast to uint first, so the converter gets a uint whatever the property's
            // own type.
            var colorAttribute = new FormatAttribute(
                0x02,
                AttributeFormatter.ValueTypeAndAttributeToSingleByte(
                    AttributeFormatter.ConstantValueAttributeType,
                    AttributeFormatter.GetValueTypeBinary(typeof(uint))), 
                _typeConverters[typeof(uint)]((uint) valueToFormat.Color, null));
            
            var attributes = new List<FormatAttribute>
            {
                variableValueAttribute,
                colorAttribute
            };
            
            return new FormatObject(
                new List<FormatObject>(),
                attributes,
                0xEE,
                _generator.GetNextId());
        }
    }
}
