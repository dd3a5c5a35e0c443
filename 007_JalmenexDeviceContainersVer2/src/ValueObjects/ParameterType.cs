/*
 * Turns a description's type name and size text into display and storage data types, plus a value
 * range and a byte size. Create parses the size once to choose the case, and the private
 * constructor parses it again for TypeSize, so both accept decimal or hex text. Unsigned types
 * carry the caller's mapping mode on the display type; the other cases ignore it.
 */
using System;
using Jalmenex.DeviceContainersVer2.Properties;

namespace Jalmenex.DeviceContainersVer2.ValueObjects
{
  [Serializable]
  public sealed class ParameterType
  {
    readonly DataType _valueType;
    readonly object _minValue;
    readonly object _maxValue;
    readonly DataType _displayType;
    readonly int _typeSize;

    public DataType DisplayType => _displayType;
    public DataType ValueType => _valueType;
    public object MinValue => _minValue;

    public object MaxValue => _maxValue;

    public int TypeSize => _typeSize;

    /// <summary>
    /// False for strings and enum pointers, whose min and max are not shown.
    /// </summary>
    public bool DisplayMinMax
    {
      get
      {
        return !(_displayType.Type == typeof(string) || _displayType.Type == typeof(EnumValuePointer));
      }
    }

    ParameterType(DataType displayType, object minValue, object maxValue, string typeSize, DataType valueType = null)
    {
      if (displayType == null)
      {
        throw new ArgumentNullException(nameof(valueType));
      }

      _displayType = displayType;
      // Without a separate storage type the display type is reused, as in every SIGNED case.
      _valueType = valueType ?? _displayType;
      _minValue = minValue ?? throw new ArgumentNullException(nameof(minValue));
      _maxValue = maxValue ?? throw new ArgumentNullException(nameof(maxValue));
      _typeSize = typeSize.ParseWithHexRecognitionAsInt();
    }

    public static ParameterType Create(string valueType, string valueTypeSize, MappingTypeEnum mappingType)
    {
      // A null or empty size raises InvalidOperationException before any parsing.
      if (string.IsNullOrEmpty(valueTypeSize))
      {
        throw new InvalidOperationException(Resources.MissingTypeSize);
      }

      var typeSize = valueTypeSize.ParseWithHexRecognitionAsInt();

      switch (valueType.ToUpperInvariant())
      {
        case "UNSIGNED":
        {
          // Only size 4 accepts the IpAddress mapping; sizes 2 and 1 throw for it, and any other
          // size drops to the NotSupportedException at the end.
          if (typeSize == 4)
          {
            return new ParameterType(new DataType(typeof(uint), mappingType), (uint)0, uint.MaxValue, valueTypeSize, new DataType(typeof(uint), MappingTypeEnum.Default));
          }
          else if (typeSize == 2)
          {
            if (mappingType == MappingTypeEnum.IpAddress)
            {
              throw new InvalidOperationException(Resources.WrongIpTypeSize);
            }

            return new ParameterType(new DataType(typeof(ushort), mappingType), (ushort)0, ushort.MaxValue, valueTypeSize, new DataType(typeof(ushort), MappingTypeEnum.Default));
          }
          else if (typeSize == 1)
          {
            if (mappingType == MappingTypeEnum.IpAddress)
            {
              throw new InvalidOperationException(Resources.WrongIpTypeSize);
            }

            return new ParameterType(new DataType(typeof(byte), mappingType), (byte)0, byte.MaxValue, valueTypeSize, new DataType(typeof(byte), MappingTypeEnum.Default));
          }
          break;
        }

        case "SIGNED":
        {
          // SIGNED supports only sizes 4, 2 and 1, each with the full range of int, short or
          // sbyte.
          if (typeSize == 4)
          {
            return new ParameterType(new DataType(typeof(int), MappingTypeEnum.Default), int.MinValue, int.MaxValue, valueTypeSize);
          }
          else if (typeSize == 2)
          {
            return new ParameterType(new DataType(typeof(short), MappingTypeEnum.Default), short.MinValue, short.MaxValue, valueTypeSize);
          }
          else if (typeSize == 1)
          {
            return new ParameterType(new DataType(typeof(sbyte), MappingTypeEnum.Default), sbyte.MinValue, sbyte.MaxValue, valueTypeSize);
          }
          break;
        }

        case "FLOAT":
        {
          // FLOAT keeps the full float range for any size; its storage type carries the Exponent
          // mapping.
          return new ParameterType(new DataType(typeof(float), MappingTypeEnum.Default), float.MinValue, float.MaxValue, valueTypeSize, new DataType(typeof(float), MappingTypeEnum.Exponent));
        }

        case "ENUM":
        {
          // A size n up to 16 allows values 0 to 2^n - 1, e.g. size 4 gives 15 and "0x10" gives
          // 65535; larger sizes stay capped at 65535.
          var maxValue = typeSize <= 16 ? (Convert.ToUInt32(Math.Pow(2, typeSize) - 1)) : ushort.MaxValue;
          return new ParameterType(
            new DataType(typeof(EnumValuePointer), MappingTypeEnum.Default),
            (uint)0,
            maxValue,
            valueTypeSize,
            new DataType(typeof(uint), MappingTypeEnum.Default));
        }

        case "DATETIME":
        {
          // DATETIME is stored as a uint over its full range.
          return new ParameterType(
            new DataType(typeof(DateTime), MappingTypeEnum.Default),
            (uint)0,
            uint.MaxValue,
            valueTypeSize,
            new DataType(typeof(uint), MappingTypeEnum.Default));
        }

        case "STRING":
        {
          // STRING has empty-text bounds, and its storage type uses the WithQuotes mapping.
          return new ParameterType(
            new DataType(typeof(string), MappingTypeEnum.Default),
            string.Empty,
            string.Empty,
            valueTypeSize,
            new DataType(typeof(string), MappingTypeEnum.WithQuotes));
        }
      }

      // Reached by an unmatched type name or an unsupported integer size; the message names both.
      throw new NotSupportedException(string.Format(Resources.ParameterTypeNotSupported, $"{valueType} size={typeSize}"));
    }
  }
}
