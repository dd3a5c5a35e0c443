/*
 * Keeps a serializable list of parameter type descriptions and turns them, on demand, into
 * TypeConverter objects that are cached by type name. The cache is marked NonSerialized, so it is
 * rebuilt lazily after deserialization while only the description list travels with the object.
 * GetTypeConverter checks the cache, then finds a description by case-insensitive name, builds its
 * converter and stores it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Jalmenex.ProgrammableRelay;
using UniversalInputOutputModule.Properties;

namespace UniversalInputOutputModule.Helper
{
    /// <summary>
    /// Этот класс используется для обеспечения сериализуемости оригинального описания типов
    /// </summary>
    [Serializable]
    internal sealed class ParameterTypeProxy
    {
        /// <summary>
        /// ToList takes a snapshot, so later changes to the caller's sequence do not affect
        /// lookups.
        /// </summary>
        private readonly List<ParameterTypeDescription> _parameterTypeDescriptions;
        /// <summary>
        /// Null after construction and after deserialization, which is why GetTypeConverter creates
        /// it when first needed.
        /// </summary>
        [NonSerialized] private Dictionary<string, TypeConverter> _parameterTypes;

        public ParameterTypeProxy(IEnumerable<ParameterTypeDescription> parameterTypeDescriptions)
        {
            _parameterTypeDescriptions = parameterTypeDescriptions.ToList();
        }

        public TypeConverter GetTypeConverter(string typeName)
        {
            //Буферизуемся
            if (_parameterTypes == null)
                _parameterTypes = new Dictionary<string, TypeConverter>();
            //Проверяем наличие кэшируемого преобразователя
            TypeConverter converter;
            // The default dictionary comparer is case-sensitive, so "Int32" and "int32" get
            // separate cache entries even though both resolve to the same description.
            if (_parameterTypes.TryGetValue(typeName, out converter))
                return converter;

            //Ищем
            var typeDescription =
                _parameterTypeDescriptions.FirstOrDefault(
                    item => string.Equals(item.Name, typeName, StringComparison.InvariantCultureIgnoreCase));

            // An unknown name throws instead of returning null, and nothing is cached for it; if
            // names repeat, only the first match is used.
            if (typeDescription == null)
                throw new InvalidOperationException(string.Format(Resources.TypeNotFound, typeName));

            //Создаем
            converter = GetTypeConverterFromDescription(typeDescription);

            //Кэшируем и возвращаем
            _parameterTypes[typeName] = converter;
            return converter;
        }

        private static TypeConverter GetTypeConverterFromDescription(ParameterTypeDescription typeDescription)
        {
            // The type string is lower-cased with the invariant culture, so "Int32" and "INT32"
            // both reach the "int32" case; any other value throws NotSupportedException before
            // anything is cached.
            switch (typeDescription.Type.ToLowerInvariant())
            {
                case "int32":
                    return TypeDescriptor.GetConverter(typeof (Int32));
                case "uint32":
                    return TypeDescriptor.GetConverter(typeof (UInt32));
                case "int16":
                    return TypeDescriptor.GetConverter(typeof (Int16));
                case "uint16":
                    return TypeDescriptor.GetConverter(typeof (UInt16));
                case "byte":
                    return TypeDescriptor.GetConverter(typeof (Byte));
                case "sbyte":
                    return TypeDescriptor.GetConverter(typeof (SByte));
                case "single":
                    return new IndependentSingleTypeConverter();
                case "enum":
                    // Enum types take their allowed values from the description's TypeValues.
                    return new ListValueTypeConverter(typeDescription.TypeValues);
                case "string":
                    return TypeDescriptor.GetConverter(typeof (String));
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
