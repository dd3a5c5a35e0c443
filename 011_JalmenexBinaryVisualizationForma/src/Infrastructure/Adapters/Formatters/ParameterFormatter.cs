/*
 * Turns one IParameter into a leaf Parameter FormatObject. The Add helpers build its attributes
 * one by one into a shared list, in a fixed order. Each helper encodes its value through the
 * injected type converters, looked up by typeof(IVariable), typeof(string) or typeof(byte), or
 * through BitConverter for the string-group reference. Several helpers add their attribute only
 * when a condition holds on the parameter's variable, its format or the measuring-unit flag, so
 * the number of attributes varies from one parameter to the next. The object's id is drawn from
 * the generator last, after every attribute has been built.
 */
using JalmenexFormatTreePacker;
using System;
using System.Collections.Generic;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.BinaryVisualizationFormat.Domain.Constants;
using Jalmenex.GraphicInterfaces;
using Jalmenex.GraphicInterfaces.Enums;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    internal sealed class ParameterFormatter
    {
        private readonly IIdGenerator _generator;

        /// <summary>
        /// Converters from a value to its bytes, looked up by exact Type key; the Dictionary
        /// indexer throws KeyNotFoundException when a key used here (IVariable, string or byte) is
        /// missing. Variable and string values receive the manager, while byte values receive null.
        /// </summary>
        private readonly Dictionary<Type, Func<object, ICommonVisualizationEntitiesManager, byte[]>> _typeConverters;

        public ParameterFormatter(IIdGenerator generator,
            Dictionary<Type,
                Func<object, ICommonVisualizationEntitiesManager, byte[]>> typeConverters,
            ICommonVisualizationEntitiesManager manager)
        {
            _generator = generator;
            _typeConverters = typeConverters;
            _manager = manager;
        }


        /// <summary>
        /// Passed to the IVariable and string converters, and used to resolve string-group ids.
        /// </summary>
        private readonly ICommonVisualizationEntitiesManager _manager;

        /// <summary>
        /// Attributes are appended in call order, so moving a call changes their order in the
        /// output. Name, DisplayFormat and ShowZeros are always present; the others depend on the
        /// parameter or the flag.
        /// </summary>
        public FormatObject MakeFormattedObject(IParameter parameter, bool displayMeasuringUnit)
        {
            List<FormatAttribute> attributes = new List<FormatAttribute>();
            AddVariableIfExists(parameter, attributes);
            AddName(parameter, attributes);
            AddMeasuringUnitIfExists(parameter, displayMeasuringUnit, attributes);
            AddCharactersCountIfExists(parameter, attributes);
            AddDecimalPlacesIfExists(parameter, attributes);
            AddFormat(parameter, attributes);
            AddStringGroupIfExists(parameter, attributes);
            AddVisibilityVariableIfExists(parameter, attributes);
            AddExceedingCharacterOptionIfExists(parameter, attributes);
            return new FormatObject(new List<FormatObject>(), attributes, VisualObjectTypeId.Parameter, _generator.GetNextId());
        }

        private void AddVariableIfExists(IParameter parameter, List<FormatAttribute> attributes)
        {
            // Skipped when the parameter has no bound variable; an empty variable also suppresses
            // CharactersCount and DecimalPlaces further down.
            if (parameter.Variable.IsEmpty is false)
            {
                FormatAttribute parameterValueVariable =
                    new FormatAttribute(ParameterAttributeId.Variable, AttributeFormatter.VariableReferenceType,
                        _typeConverters[typeof(IVariable)](parameter.Variable, _manager));
                attributes.Add(parameterValueVariable);
            }
        }

        private void AddName(IParameter parameter, List<FormatAttribute> attributes)
        {
            // The type byte packs the constant-value attribute kind together with the string value
            // type.
            FormatAttribute parameterName =
                new FormatAttribute(ParameterAttributeId.Name,
                    AttributeFormatter.ValueTypeAndAttributeToSingleByte(AttributeFormatter.ConstantValueAttributeType,
                        AttributeFormatter.GetValueTypeBinary(typeof(string))),
                    _typeConverters[typeof(string)](parameter.Name, _manager));
            attributes.Add(parameterName);
        }

        private void AddMeasuringUnitIfExists(IParameter parameter, bool displayMeasuringUnit,
            List<FormatAttribute> attributes)
        {
            // Depends only on the caller's flag, not on what MeasuringUnit holds;
            // ParameterGroupFormatter passes one flag for a whole group.
            if (displayMeasuringUnit is false)
            {
                return;
            }

            FormatAttribute parameterMeasuringUnit =
                new FormatAttribute(ParameterAttributeId.MeasuringUnit, AttributeFormatter.ValueTypeAndAttributeToSingleByte(AttributeFormatter.ConstantValueAttributeType,
                        AttributeFormatter.GetValueTypeBinary(typeof(string))),
                    _typeConverters[typeof(string)](parameter.MeasuringUnit, _manager));
            attributes.Add(parameterMeasuringUnit);
        }

        private void AddCharactersCountIfExists(IParameter parameter, List<FormatAttribute> attributes)
        {
            // All three conditions must hold. For example, a Real variable with CharactersCount 8
            // writes the single byte 8, while a Boolean variable writes nothing.
            if (parameter.Variable.IsEmpty is false &&
                parameter.Variable.Type != VariableType.Boolean &&
                parameter.CharactersCount is not null)
            {
                FormatAttribute countAttribute =
                    new FormatAttribute(ParameterAttributeId.CharactersCount, AttributeFormatter.ValueTypeAndAttributeToSingleByte(AttributeFormatter.ConstantValueAttributeType,
                        AttributeFormatter.GetValueTypeBinary(typeof(byte))), _typeConverters[typeof(byte)](
                        (byte)parameter.CharactersCount.Value, null));
                attributes.Add(countAttribute);
            }
        }

        private void AddDecimalPlacesIfExists(IParameter parameter, List<FormatAttribute> attributes)
        {
            // Decimal places are written only for variables of type Real, and only when a value is
            // set.
            if (parameter.Variable.IsEmpty is false &&
                parameter.Variable.Type == VariableType.Real &&
                parameter.DecimalPlaces is not null)
            {
                FormatAttribute decimalPlacesAttribute =
                    new FormatAttribute(ParameterAttributeId.DecimalPlaces, AttributeFormatter.ValueTypeAndAttributeToSingleByte(AttributeFormatter.ConstantValueAttributeType,
                        AttributeFormatter.GetValueTypeBinary(typeof(byte))), _typeConverters[typeof(byte)](
                        (byte)parameter.DecimalPlaces.Value, null));
                attributes.Add(decimalPlacesAttribute);
            }
        }

        private void AddFormat(IParameter parameter, List<FormatAttribute> attributes)
        {
            FormatAttribute parameterFormat =
                new FormatAttribute(ParameterAttributeId.DisplayFormat,
                    AttributeFormatter.ValueTypeAndAttributeToSingleByte(AttributeFormatter.ConstantValueAttributeType,
                        AttributeFormatter.GetValueTypeBinary(typeof(byte))),
                    _typeConverters[typeof(byte)]((byte)parameter.Format, null));
            attributes.Add(parameterFormat);
        }

        private void AddStringGroupIfExists(IParameter parameter, List<FormatAttribute> attributes)
        {
            // Only the List format carries a reference to its string group, written as
            // the group's id bytes.
            if (parameter.Format == ParameterDisplayFormat.List)
            {
                FormatAttribute dynamicStringListVariable =
                    new FormatAttribute(ParameterAttributeId.ValuesList,
                        AttributeFormatter.VidReferenceType,
                        BitConverter.GetBytes(_manager.GetVisualizationObjectsGroupId(parameter.StringGroup)));
                attributes.Add(dynamicStringListVariable);
            }
        }

        private void AddVisibilityVariableIfExists(IParameter parameter, List<FormatAttribute> attributes)
        {
            // Same encoding as the value variable, applied to the variable that controls
            // visibility; omitted when that variable is empty.
            if (parameter.Visibility.IsEmpty is false)
            {
                FormatAttribute visibilityVariable =
                    new FormatAttribute(ParameterAttributeId.Visibility, AttributeFormatter.VariableReferenceType,
                        _typeConverters[typeof(IVariable)](parameter.Visibility, _manager));
                attributes.Add(visibilityVariable);
            }
        }

        private void AddExceedingCharacterOptionIfExists(IParameter parameter, List<FormatAttribute> attributes)
        {
            // Always added, whatever the parameter: 1 when ShowZero is true, 0 otherwise.
            FormatAttribute showZerosAttribute =
                new FormatAttribute(ParameterAttributeId.ShowZeros, AttributeFormatter.ValueTypeAndAttributeToSingleByte(AttributeFormatter.ConstantValueAttributeType,
                        AttributeFormatter.GetValueTypeBinary(typeof(byte))),
                    _typeConverters[typeof(byte)](parameter.ShowZero ? 1 : 0, null));
            attributes.Add(showZerosAttribute);
        }
    }
}
