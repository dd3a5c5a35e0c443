/*
 * Holds one device's parameter catalog for the model tree and builds a type converter for each
 * parameter's data type. It starts with an empty placeholder catalog. The Catalog setter accepts a
 * replacement only while the current catalog's UniqueId is 0, and it checks every enum parameter's
 * string range through the enum value provider before storing the new catalog. The same provider
 * turns string numbers into text and backs the enum converter. A node container is created through
 * the factory only when the model is not hidden.
 */
using Jalmenex.ContainersVer2Module.DomainLayer;
using Jalmenex.ContainersVer2Module.DomainLayer.Interfaces;
using Jalmenex.ContainersVer2Module.DomainLayer.TypeConverters;
using Jalmenex.DeviceContainersVer2;
using Jalmenex.DeviceContainersVer2.Entities;
using Jalmenex.DeviceContainersVer2.ValueObjects;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ExternalInterfaces.TypeConverters;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Jalmenex.ContainersVer2Module.Entities
{
    public sealed class ParametersCatalogModel
        : IModelInfo,
        IParameterTypeConverterFactory
    {
        private readonly IModelInfo _parent;
        private ParametersCatalog _parametersCatalog;
        private readonly List<IModelInfo> _childrenModelInfos;
        private readonly INodeContainerFactory _nodeContainerFactory;
        private readonly IDeviceDescriptor _deviceDescriptor;
        private readonly IEnumValueProvider _enumValueProvider;

        public bool Hidden { get; set; }

        public Guid DeviceInstanceUId { get; }

        public ParametersCatalogModel(
            IEnumValueProvider enumValueProvider,
            INodeContainerFactory nodeContainerFactory,
            IDeviceDescriptor deviceDescriptor,
            Guid deviceInstanceUId,
            IModelInfo parent = null)
        {
            DeviceInstanceUId = deviceInstanceUId;
            _enumValueProvider = enumValueProvider;
            _nodeContainerFactory = nodeContainerFactory;
            _deviceDescriptor = deviceDescriptor;
            _parent = parent;
            // The placeholder is built from empty parameter and child sequences, so GetParameters
            // returns nothing until a catalog is assigned.
            _parametersCatalog = new ParametersCatalog(0, Enumerable.Empty<Parameter>(), Enumerable.Empty<ParametersCatalog>());
            _childrenModelInfos = new List<IModelInfo>();
        }

        public bool IsModified { get; set; }

        public IModelInfo ParentModelInfo
        {
            get { return _parent; }
        }

        public ParametersCatalog Catalog
        {
            get => _parametersCatalog;
            set
            {
                // Once a catalog with a nonzero UniqueId is in place, every further assignment
                // throws, while a catalog whose UniqueId is 0 can still be replaced. The state
                // check comes before the null check, so assigning null to a locked model raises
                // InvalidOperationException, not ArgumentNullException.
                if (_parametersCatalog.UniqueId != 0)
                {
                    throw new InvalidOperationException();
                }

                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                // Validation runs before the assignment, so a catalog with bad enum strings is
                // rejected and the previous catalog stays in place.
                ValidateCatalogWithEnumParameters(value);

                _parametersCatalog = value;
            }
        }

        private void ValidateCatalogWithEnumParameters(ParametersCatalog catalog)
        {
            // Parameters are selected by display type, but the converter below is chosen by value
            // type.
            foreach (var parameter in catalog.GetParameters().Where(item => item.DisplayType.Type == typeof(EnumValuePointer)))
            {
                // The converter is built before the negative string-number check. An unsupported
                // value type therefore throws NotSupportedException even for a parameter that
                // would then be skipped.
                var typeConverter = GetTypeConverter(parameter.ValueType, parameter);
                // A negative string number means the parameter has no enum strings, so there is
                // nothing to check for it.
                int startIndex = parameter.StringNumber;

                if (startIndex < 0)
                {
                    continue;
                }

                // Each bound is converted from the parameter's own string, with the type's limit
                // passed as the default. For example, min 0, max 3 and string number 10 ask the
                // provider for pointers (0, 10) through (3, 10).
                int min = Convert.ToInt32(
                    typeConverter.ConvertFromStringOrDefault(
                        parameter.GetMinimumValue(), 
                        parameter.GetTypeMinValue()));

                int max = Convert.ToInt32(
                    typeConverter.ConvertFromStringOrDefault(
                        parameter.GetMaximumValue(), 
                        parameter.GetTypeMaxValue()));

                var stringValues = _enumValueProvider
                    .GetStringRange(new EnumValuePointer(min, startIndex), new EnumValuePointer(max, startIndex))
                    .ToList();

                // A null entry means that some value inside the min to max range has no string
                // defined.
                if (stringValues.Any(item => item == null))
                {
                    throw new InvalidOperationException(
                        string.Format(Properties.Resources.EnumParameterValueNotDefined, parameter));
                }

                // Two equal strings in one range would make two values look the same, so any
                // repeated string fails the whole catalog.
                bool hasDuplicates = stringValues.GroupBy(item => item).Any(item => item.Count() > 1);
                if (hasDuplicates)
                {
                    throw new InvalidOperationException(
                        string.Format(Properties.Resources.EnumParameterHasTheSameValues, parameter));
                }
            }
        }
        public INodeContainer CreateNodeContainer(IModuleHost host)
        {
            // A hidden model yields null instead of a container, so callers must handle a null
            // result.
            return Hidden == false
                ? _nodeContainerFactory.CreateNodeContainer(this, host)
                : null;
        }

        public IList<IModelInfo> GetModelChildren()
        {
            // Returns the live list, so a caller that adds or removes items changes this model's
            // children.
            return _childrenModelInfos;
        }

        public IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
        {
            // Yields no device parameters, whatever factory is passed in.
            yield break;
        }

        public string GetStringByNumber(int stringNumber)
        {
            // A negative string number marks a parameter without a string; it returns null without
            // asking the provider.
            if (stringNumber < 0)
            {
                return null;
            }

            // The pointer has the same shape as those in validation: value 0 at the given string
            // number.
            return _enumValueProvider.GetString(new EnumValuePointer(0, stringNumber));
        }

        public IEnumerable<Parameter> GetParameters()
        {
            return _parametersCatalog.GetParameters();
        }

        public override string ToString()
        {
            return $"{GetType().Name}; Каталог=[{_parametersCatalog}]";
        }

        public TypeConverter GetTypeConverter(DataType typeValue, Parameter parameter)
        {
            // Matching uses Type.Name, so the short type name alone picks the branch, and the
            // mapping type then chooses the format.
            var mapping = typeValue.MappingType;
            switch (typeValue.Type.Name)
            {
                case nameof(Single):
                    {
                        // StringFloat mapping selects one float converter, and every other mapping
                        // selects the other.
                        if (mapping == MappingTypeEnum.StringFloat)
                        {
                            return StringFloatConverter.Instance;
                        }
                        else
                        {
                            return FloatStringConverter.Instance;
                        }
                    }

                // UInt32 is the only type with an Ip4 mapping; its hex, binary and default
                // branches follow the same pattern as UInt16 and Byte below.
                case nameof(UInt32):
                    {
                        if (mapping == MappingTypeEnum.NumHex)
                        {
                            return new UnsignedStringConverter(TypeDescriptor.GetConverter(typeof(UInt32)))
                            {
                                HexFormat = true
                            };
                        }
                        else if (mapping == MappingTypeEnum.NumBin)
                        {
                            return new BitMaskStringConverter(TypeDescriptor.GetConverter(typeof(UInt32)));
                        }
                        else if (mapping == MappingTypeEnum.Ip4)
                        {
                            return IpAddressConverter.Instance;
                        }
                        else
                        {
                            return new UnsignedStringConverter(TypeDescriptor.GetConverter(typeof(UInt32)));
                        }
                    }

                case nameof(UInt16):
                    {
                        if (mapping == MappingTypeEnum.NumHex)
                        {
                            return new UnsignedStringConverter(
                                TypeDescriptor.GetConverter(typeof(UInt16)))
                            {
                                HexFormat = true
                            };
                        }
                        else if (mapping == MappingTypeEnum.NumBin)
                        {
                            return new BitMaskStringConverter(TypeDescriptor.GetConverter(typeof(UInt16)));
                        }
                        else
                        {
                            return new UnsignedStringConverter(TypeDescriptor.GetConverter(typeof(UInt16)));
                        }
                    }

                case nameof(Byte):
                    {
                        if (mapping == MappingTypeEnum.NumHex)
                        {
                            return new UnsignedStringConverter(
                                TypeDescriptor.GetConverter(typeof(Byte)))
                            {
                                HexFormat = true
                            };
                        }
                        else if (mapping == MappingTypeEnum.NumBin)
                        {
                            return new BitMaskStringConverter(TypeDescriptor.GetConverter(typeof(Byte)));
                        }
                        else
                        {
                            return new UnsignedStringConverter(TypeDescriptor.GetConverter(typeof(Byte)));
                        }
                    }

                // Signed types ignore the mapping type entirely.
                case nameof(Int32):
                    {
                        return new SignedStringConverter(TypeDescriptor.GetConverter(typeof(Int32)));
                    }

                case nameof(Int16):
                    {
                        return new SignedStringConverter(TypeDescriptor.GetConverter(typeof(Int16)));
                    }

                case nameof(SByte):
                    {
                        return new SignedStringConverter(TypeDescriptor.GetConverter(typeof(SByte)));
                    }

                case nameof(DateTime):
                    {
                        return new DateTimeUIntConverter();
                    }

                case nameof(EnumValuePointer):
                    {
                        // ValuesCount counts the values from 0 up to the type maximum. For
                        // example, a maximum of 7 gives 8 values, read from FirstStringIndex
                        // onward.
                        return new ContainersVer2Module.Infrastructure.Adapters.EnumTypeConverter
                        {
                            EnumValueProvider = _enumValueProvider,
                            FirstStringIndex = parameter.StringNumber,
                            ValuesCount = Convert.ToInt32(parameter.GetTypeMaxValue()) + 1
                        };
                    }

                case nameof(String):
                    {
                        if (mapping == MappingTypeEnum.NormalString)
                        {
                            // The code page is read from the device description each time a
                            // converter is built.
                            return new StringCodePageConverter(_deviceDescriptor.GetDeviceDescription().CodePage);
                        }
                        else if (mapping == MappingTypeEnum.ArbString)
                        {
                            return new StringValueConverter();
                        }
                        // Any other string mapping leaves the switch and reaches the
                        // NotSupportedException below, as unlisted types do.
                        break;
                    }

            }

            throw new NotSupportedException();
        }
    }
}
