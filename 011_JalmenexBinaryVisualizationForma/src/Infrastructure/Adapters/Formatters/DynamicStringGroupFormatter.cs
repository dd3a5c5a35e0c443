/*
 * Formats a group of dynamic strings into one format object whose children are the members,
 * formatted by the injected string formatter and sorted by bound variable value. The group carries
 * two attributes: a DynamicString type marker and the members' texts, joined in that same order
 * and passed through the string converter. formatVersion picks the object type, and the group's id
 * is requested only after every child has been formatted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.BinaryVisualizationFormat.Domain.Constants;
using Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;
using IIdGenerator = Jalmenex.BinaryVisualizationFormat.Domain.IIdGenerator;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    class DynamicStringGroupFormatter: IObjectFormatter<IDynamicStringGroup>
    {
        private readonly IObjectFormatter<IDynamicString> _stringFormatter;
        private readonly IIdGenerator _generator;
         /// <summary>
         /// This field is not null-checked. It must hold a converter for typeof(string), and that
         /// converter is called with a null manager, or formatting fails.
         /// </summary>
         private readonly Dictionary<Type, Func<object, ICommonVisualizationEntitiesManager, byte[]>> _typeConverters; 
        private readonly int _formatVersion;
        
        public DynamicStringGroupFormatter(IObjectFormatter<IDynamicString> stringFormatter, 
            IIdGenerator generator, 
            Dictionary<Type, Func<object, ICommonVisualizationEntitiesManager, byte[]>> typeConverters,
            int formatVersion = 1)
        {
            _stringFormatter = stringFormatter ?? throw new ArgumentNullException(nameof(stringFormatter));
            _generator = generator ?? throw new ArgumentNullException(nameof(generator));
            _typeConverters = typeConverters;
            _formatVersion = formatVersion;
        }

        public FormatObject MakeFormattedObject(IDynamicStringGroup valueToFormat)
        {
            // A null group throws ArgumentNullException. OrderBy is stable, so values 3, 1, 2
            // become 1, 2, 3, while equal values keep their input order.
            var strings = (valueToFormat ?? throw new ArgumentNullException(nameof(valueToFormat))).Strings
                .OrderBy(s => s.BindedVariableValue).ToList();
            
            // ToList runs the child formatter immediately, so the children take their ids before
            // the group's own GetNextId call.
            var formattedStrings = strings.Select(_stringFormatter.MakeFormattedObject).ToList();
            
            var groupType = new FormatAttribute(StringAttributeId.StringType,
                AttributeFormatter.ValueTypeAndAttributeToSingleByte(AttributeFormatter.ConstantValueAttributeType, AttributeFormatter.GetValueTypeBinary(typeof(byte))),
                StringType.DynamicString.ToFormat());

            // The texts are joined with newlines, e.g. "Off" and "On" become "Off\nOn"; an empty
            // group gives an empty text.
            var compositedString = new FormatAttribute(StringAttributeId.Text,
                AttributeFormatter.ValueTypeAndAttributeToSingleByte(AttributeFormatter.ConstantValueAttributeType, AttributeFormatter.GetValueTypeBinary(typeof(string))),
                _typeConverters[typeof(string)](string.Join("\n", strings.Select(s => s.StringValue)), null));
            
            var attributes = new System.Collections.Generic.List<FormatAttribute>(){groupType, compositedString};

            // Version 1, the default, keeps the plain String type; any other value, such as 2,
            // gives GroupStrings.
            var grphType = _formatVersion == 1 ? VisualObjectTypeId.String : VisualObjectTypeId.GroupStrings;
            
            return new FormatObject(formattedStrings, attributes, grphType, _generator.GetNextId());
        }
    }
}
