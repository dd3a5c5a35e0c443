/*
 * Encodes element property values as FormatAttributes, each carrying an attribute id looked up by
 * control and property name, a one-byte value type and the value's bytes. The value-type byte
 * packs a type code into the upper bits and an attribute kind (constant, variable reference or
 * object reference) into the low three bits, and static helpers expose that packing to the other
 * formatters. MakeFormattedAttribute picks an encoding from the runtime shape of the property
 * value; it resolves group, image and variable references through the injected managers and writes
 * constants through the injected serializer table.
 */
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using JalmenexFormatTreePacker;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    class AttributeFormatter
    {
        /// <summary>
        /// Type code used for anything that has no entry in _typeToBinaryMask, such as coordinate
        /// lists and ellipses.
        /// </summary>
        private const byte _complexTypeBinaryValue = 14;

        /// <summary>
        /// Shift that places the value type above the three attribute-kind bits.
        /// </summary>
        public const byte FormatValueTypeBitShift = 3;

        public const int ConstantValueAttributeType = 1;
        public const int InternalObjectVidReferenceAttributeType = 3;
        public const int InternalVariableReferenceAttributeType = 2;

        private readonly IVisualizationTypesRepository _visualizationTypesRepository;
        /// <summary>
        /// Keyed by CLR type, plus typeof(IVariable) for variable references; a type missing here
        /// throws KeyNotFoundException at lookup.
        /// </summary>
        private readonly Dictionary<Type, Func<object, ICommonVisualizationEntitiesManager, byte[]>> _valueSerializers;
        private readonly ICommonVisualizationEntitiesManager _manager;
        private readonly IDictionary<VariableType, byte> _variableTypes;
        private readonly IDeviceImageManager _deviceImageManager;

        /// <summary>
        /// Type codes for primitive values; GetValueTypeBinary falls back to 14 for any type not
        /// listed.
        /// </summary>
        static readonly Dictionary<Type, byte> _typeToBinaryMask = new Dictionary<Type, byte> 
        {
            {typeof(bool), 0b00000010},
            {typeof(byte), 0b00000011},
            {typeof(UInt16), 0b00000100},
            {typeof(UInt32), 0b00000101},
            {typeof(UInt64), 0b00000110},
            {typeof(Int16), 0b00000111},
            {typeof(Int32), 0b00001001},
            {typeof(Int64), 0b00001010},
            {typeof(float), 0b00001011},
            {typeof(double), 0b00001100},
            {typeof(string), 0b00001101},
        };

        public static readonly byte ConstantByteType = ValueTypeAndAttributeToSingleByte(
            ConstantValueAttributeType, _typeToBinaryMask[typeof(byte)]);

        public static readonly byte ConstantColorType = ValueTypeAndAttributeToSingleByte(
            ConstantValueAttributeType, _complexTypeBinaryValue);

        /// <summary>
        /// Example: attribute kind 3 with the UInt16 code 4 gives 4 &lt;&lt; 3 | 3 = 35, the
        /// VidReferenceType value, and kind 2 gives 34 for VariableReferenceType. An attribute kind
        /// above 7 would spill into the type bits.
        /// </summary>
        public static byte ValueTypeAndAttributeToSingleByte(byte attributeType, byte valueType)
        {
            return (byte)(valueType << FormatValueTypeBitShift | attributeType);
        }

        public static byte VidReferenceType
        {
            get { return ValueTypeAndAttributeToSingleByte(InternalObjectVidReferenceAttributeType, _typeToBinaryMask[typeof(UInt16)]); }
        }

        public static byte VariableReferenceType
        {
            get { return ValueTypeAndAttributeToSingleByte(InternalVariableReferenceAttributeType, _typeToBinaryMask[typeof(UInt16)]); }
        }

        public static byte GetValueTypeBinary(Type type)
        {
            if (!_typeToBinaryMask.ContainsKey(type))
                return _complexTypeBinaryValue;
            return _typeToBinaryMask[type];
        }

        /// <summary>
        /// valueSerializers, visualizationTypesRepository and manager are required, while
        /// variableTypes and deviceImageManager are stored as given; only the Pkhmi VariableType
        /// branch reads the first of those two, and only image references read the second.
        /// </summary>
        public AttributeFormatter(IVisualizationTypesRepository visualizationTypesRepository, ICommonVisualizationEntitiesManager manager,
            Dictionary<Type, Func<object, ICommonVisualizationEntitiesManager, byte[]>> valueSerializers, Dictionary<VariableType, byte> variableTypes, IDeviceImageManager deviceImageManager)
        {
            _visualizationTypesRepository = visualizationTypesRepository ?? throw new ArgumentNullException(nameof(visualizationTypesRepository));
            _valueSerializers = valueSerializers ?? throw new ArgumentNullException(nameof(valueSerializers));
            _variableTypes = variableTypes;
            _deviceImageManager = deviceImageManager;

            _manager = manager ?? throw new ArgumentNullException(nameof(manager));
        }

        /// <summary>
        /// Case order matters, because the first pattern the value matches decides its encoding.
        /// Callers must accept null, which is returned for empty group references and empty
        /// variables. Every encoding looks up the attribute id with controlName and property.Name,
        /// and that lookup throws ArgumentException when the pair is not in the id tables.
        /// </summary>
        public FormatAttribute MakeFormattedAttribute(IElementProperty property, string controlName, FormatterType formatterType = FormatterType.Pakbus)
        {
            switch (property.Value)
            {
                case IGroupValue o:
                    return CreateReferenceToGroup(o);
                case IEnumerable<ICoordinate> o:
                    return CreateCoordinatesAttribute(o);
                case IEllipse o:
                    return CreateEllipseAttribute(o);
                case IConstantOptionalVariableState o:
                    return CreatePropertyValueStateAttribute(o);
                case IImageResourceKey o:
                    return CreateReferenceToImage(o);
                case IVariable o:
                    if (o.IsEmpty)
                        return null;
                    else
                        return CreateReferenceToVariable(o);
                // для настроек типов значений для полей и контролов
                case VariableType o when formatterType == FormatterType.Pkhmi:
                    return CreateVariableTypeEnumeration(o);
                // Under Pkhmi every remaining value is written as one byte through the byte
                // serializer; otherwise the encoding follows property.TypeProperty, and this
                // branch also catches VariableType values under Pakbus.
                default:
                    if (formatterType == FormatterType.Pkhmi)
                        return CreateByteEnumeration();
                    return CreateSimpleAttribute();
            }

            FormatAttribute CreateReferenceToGroup(IGroupValue group)
            {
                // An empty group yields no attribute at all rather than a zero reference.
                if (!group.IsNotEmpty())
                    return null;
                return new FormatAttribute(_visualizationTypesRepository.GetAttributeTypeId(controlName, property.Name),
                    VidReferenceType,
                    BitConverter.GetBytes(_manager.GetVisualizationObjectsGroupId(group)));
            }

            FormatAttribute CreateCoordinatesAttribute(IEnumerable<ICoordinate> points)
            {
                var coordinateBytes = new List<byte>();
                foreach (var point in points)
                {
                    // Each point adds X and then Y as 16-bit values in machine byte order, so two
                    // points make 8 bytes; a coordinate outside 0–65535 throws OverflowException.
                    var converted = Convert.ToUInt16(point.X);
                    coordinateBytes.AddRange(BitConverter.GetBytes(converted));
                    converted = Convert.ToUInt16(point.Y);
                    coordinateBytes.AddRange(BitConverter.GetBytes(converted));
                }
                // Written with the bare complex code 14, not packed through
                // ValueTypeAndAttributeToSingleByte.
                return new FormatAttribute(_visualizationTypesRepository.GetAttributeTypeId(controlName, property.Name),
                    _complexTypeBinaryValue,
                    coordinateBytes.ToArray());
            }

            FormatAttribute CreateEllipseAttribute(IEllipse ellipse)
            {
                var coordinateBytes = new List<byte>();
                // The begin angle precedes the end angle; the byte widths follow the types of the
                // angle properties.
                coordinateBytes.AddRange(BitConverter.GetBytes(ellipse.SectorBeginAngle));
                coordinateBytes.AddRange(BitConverter.GetBytes(ellipse.SectorEndAngle));
                return new FormatAttribute(_visualizationTypesRepository.GetAttributeTypeId(controlName, property.Name),
                    _complexTypeBinaryValue,
                    coordinateBytes.ToArray());
            }

            FormatAttribute CreatePropertyValueStateAttribute(IConstantOptionalVariableState state)
            {
                // A bound variable wins over the constant; otherwise the constant is encoded by
                // the property's declared type, e.g. VariableType.UInt16 selects code 4 and the
                // UInt16 serializer.
                if (!state.VariableIsEmpty)
                    return CreateReferenceToVariable(state.Variable);
                else
                {
                    var type = GetRealPropertyType(property.TypeProperty);
                    byte valueType = _typeToBinaryMask[type];
                    return new FormatAttribute(_visualizationTypesRepository.GetAttributeTypeId(controlName, property.Name),
                        ValueTypeAndAttributeToSingleByte(ConstantValueAttributeType, valueType),
                        _valueSerializers[type](state.Constant, _manager));
                }
            }

            FormatAttribute CreateReferenceToImage(IImageResourceKey image)
            {
                // An image that the device image manager does not know is written as id 0.
                var imageId = _deviceImageManager.GetImageId(image.ImageHash) ?? 0;
                return new FormatAttribute(_visualizationTypesRepository.GetAttributeTypeId(controlName, property.Name),
                    VidReferenceType,
                    BitConverter.GetBytes(imageId));
            }

            FormatAttribute CreateReferenceToVariable(IVariable variable)
            {
                // The serializer registered under typeof(IVariable) produces the reference bytes,
                // while the type byte stays fixed at VariableReferenceType (34) whatever the
                // variable's own type.
                return new FormatAttribute(_visualizationTypesRepository.GetAttributeTypeId(controlName, property.Name),
                VariableReferenceType,
                _valueSerializers[typeof(IVariable)](variable, _manager));
            }

            FormatAttribute CreateByteEnumeration()
            {
                return new FormatAttribute(_visualizationTypesRepository.GetAttributeTypeId(controlName, property.Name),
                    ValueTypeAndAttributeToSingleByte(ConstantValueAttributeType, _typeToBinaryMask[typeof(byte)]),
                    _valueSerializers[typeof(byte)](property.Value, _manager));
            }

            FormatAttribute CreateSimpleAttribute()
            {
                var type = GetRealPropertyType(property.TypeProperty);
                byte valueType = _typeToBinaryMask[type];
                return new FormatAttribute(
                    _visualizationTypesRepository.GetAttributeTypeId(controlName, property.Name),
                    ValueTypeAndAttributeToSingleByte(ConstantValueAttributeType, valueType),
                    _valueSerializers[type](property.Value, _manager));
            }
            FormatAttribute CreateVariableTypeEnumeration(VariableType value)
            {
                // The value is one byte taken from the injected map; a VariableType missing from
                // that map throws KeyNotFoundException.
                return new FormatAttribute(_visualizationTypesRepository.GetAttributeTypeId(controlName, property.Name),
                    ValueTypeAndAttributeToSingleByte(ConstantValueAttributeType, _typeToBinaryMask[typeof(byte)]),
                    new[] { _variableTypes[value] });
            }
        }

        /// <summary>
        /// Maps the declared property type to the CLR type that keys both _typeToBinaryMask and
        /// _valueSerializers; any other VariableType throws NotSupportedException.
        /// </summary>
        static Type GetRealPropertyType(VariableType type)
        {
            switch (type)
            {
                case VariableType.Bool:
                    return typeof(bool);
                case VariableType.UInt32:
                    return typeof(UInt32);
                case VariableType.Float:
                    return typeof(float);
                case VariableType.UInt16:
                    return typeof(UInt16);
                case VariableType.Uint8:
                    return typeof(byte);
                case VariableType.String:
                    return typeof(string);
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
