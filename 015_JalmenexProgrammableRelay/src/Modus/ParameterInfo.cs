namespace Jalmenex.ProgrammableRelay.Modus
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using Jalmenex.ExternalInterfaces;
    using Jalmenex.General;
    using Jalmenex.ProgrammableRelay.Properties;
    /// <summary>
    /// Описывает параметр модуля.
    /// </summary>
    [Serializable, TypeConverter(typeof(ParameterConverter))]
    public class ParameterInfo : IParameterInfo, IParameterInfoEx
    {

        /// <summary>
        /// Инициализирует объект <see cref="ParameterInfo"/>.
        /// </summary>
        public ParameterInfo()
        {
        }

        /// <summary>
        /// Получает или задает описание параметра.
        /// </summary>
        public string Descriptor
        {
            get { return descriptor; }
            set { descriptor = value; }
        }

        /// <summary>
        /// Получает или задает минимальное значение параметра.
        /// </summary>
        public string MinValue
        {
            get { return minValue; }
            set { minValue = value; }
        }

        /// <summary>
        /// Получает или задает максимальное значение параметра.
        /// </summary>
        public string MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; }
        }

        /// <summary>
        /// Получает или задает имя группы.
        /// </summary>
        public string GroupName
        {
            get { return groupName; }
            set { groupName = value; }
        }

        /// <summary>
        /// Получает размер параметра.
        /// </summary>
        [XmlIgnore]
        public byte SizeData
        {
            get { return sizeData; }
        }

        /// <summary>
        /// Получает или задает сообщение об ошибке записи параметра.
        /// </summary>
        [XmlIgnore]
        public string Error
        {
            get { return _error; }
            set { _error = value; }
        }

        /// <summary>
        /// Получает или задает тип параметра.
        /// </summary>
        [XmlIgnore]
        public Type TypeParameter
        {
            get { return typeParameter; }
            set
            {
                typeParameter = value;
                // Every assignment of the type recomputes the size, so an unsupported type throws
                // here, at assignment, rather than later when the value is written.
                sizeData = GetSizeData();
            }
        }

        /// <summary>
        /// Получает или задает полное имя типа параметра.
        /// </summary>
        public string TypeParameterString
        {
            get { return typeParameter.FullName; }
            set
            {
                // Type.GetType resolves only names it can find, so a saved name that no longer
                // resolves gives null and is reported through NotSupportedException instead of
                // leaving the type unset.
                typeParameter = Type.GetType(value);
                if (typeParameter == null)
                    throw new NotSupportedException(string.Format(Resources.String1, value));
                sizeData = GetSizeData();
            }
        }

        /// <summary>
        /// Получает или задает адрес параметра.
        /// </summary>
        public int Address
        {
            get { return address; }
            set { address = value; }
        }

        /// <summary>
        /// Получает или задает значение параметра.
        /// </summary>
        [XmlIgnore]
        public object Value
        {
            get { return value; }
            set { this.value = value; }
        }

        /// <summary>
        /// Получает или задает значение параметра в формате char*.
        /// </summary>
        [XmlElement("Value")]
        public string ValueString
        {
            get
            {
                // The value is read back as text so that XML serialization can store it; a null
                // value is written as no element.
                return value?.ToString();
            }
            // The text is only kept here; it is turned into a typed value in PostLoadedFromFile,
            // because at this point the type may not be known yet.
            set { valueFromString = value; }
        }

        /// <summary>
        /// Получает или задает значение по умолчанию в формате char*.
        /// </summary>
        [XmlElement("DefaultValue")]
        public string DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }

        /// <summary>
        /// Получает или задает имя параметра.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Создает таблицу, сопоставляющую типы и методы для приведения типов параметров на C# к бинарному представлению.
        /// </summary>
        /// <returns>Созданная таблица.</returns>
        static Dictionary<Type, GetBinaryData> InitializeTypesConverter()
        {
            // short and ushort are widened to a 4-byte int or uint. Every enum goes through the
            // single typeof(Enum) key as uint, so GetValueAsBinary has to map an enum type onto
            // that key first.
            return new Dictionary<Type, GetBinaryData>
            {
                { typeof(int), ConverterEx.ChangeType<int> },
                { typeof(uint), ConverterEx.ChangeType<uint> },
                { typeof(Enum), ConverterEx.ChangeType<uint> },
                { typeof(float), ConverterEx.ChangeType<float> },
                { typeof(short), ConverterEx.ChangeType<int> },
                { typeof(ushort), ConverterEx.ChangeType<uint> },
            };
        }

        /// <summary>
        /// Производит постобработку после чтения параметра из файла.
        /// Для случаев, когда при обычном чтении выдается исключение и не дает доступа к объекту.
        /// </summary>
        internal void PostLoadedFromFile()
        {
            try
            {
                // The stored value takes priority; the default is used only when no value was read
                // or when it came out null.
                if (!string.IsNullOrEmpty(valueFromString))
                    value = ConvertFromString(valueFromString, typeParameter);
                if (value == null && !string.IsNullOrEmpty(defaultValue))
                    value = ConvertFromString(defaultValue, typeParameter);
            }
            catch (ArgumentException)
            {
            }
            catch (FormatException)
            {
            }
            catch (OverflowException)
            {
            }
            catch (InvalidCastException)
            {
            }
        }

        /// <summary>
        /// Преобразует строку символов в указанный тип.
        /// </summary>
        /// <param name="value">Строка для разбора</param>
        /// <param name="type">Тип возвращаемого значения</param>
        /// <returns>Объект, который является эквивалентом числового строки.</returns>
        static object ConvertFromString(string value, Type type)
        {
            // This checks only the direct base type, which is Enum for any C# enum;
            // Convert.ChangeType cannot parse enum names.
            if (type.BaseType == typeof(Enum))
                return Enum.Parse(type, value);
            return Convert.ChangeType(value, type);
        }

        /// <summary>
        /// Получает бинарное представление значения параметра.
        /// </summary>
        /// <returns>Бинарное представление параметра.</returns>
        public byte[] GetValueAsBinary()
        {
            // попытка расширить тип для enum
            Type t = typeParameter.BaseType == typeof(Enum) ? typeof(Enum) : typeParameter;

            // Types missing from the table, such as long or double, are rejected here, just as
            // GetSizeData rejects them.
            if (!typesConverter.TryGetValue(t, out var method))
                throw new NotSupportedException(Resources.ModuleParameterTypeNotSupported);

            // The conversion uses Value as it is now, so calling this before PostLoadedFromFile
            // has resolved the value hands null to the converter.
            return method(Value);
        }

        /// <summary>
        /// Возвращает размер параметра.
        /// </summary>
        /// <returns>Размер параметра</returns>
        byte GetSizeData()
        {
            // The size is what the parameter takes up on the module, not the length of the
            // converted buffer: a short is converted as a 4-byte int but reported here as 2.
            if (typeParameter == typeof(int) || typeParameter == typeof(uint) || typeParameter == typeof(float))
                return 4;
            if (typeParameter == typeof(ushort) || typeParameter.BaseType == typeof(Enum) || typeParameter == typeof(short))
                return 2;
            throw new NotSupportedException(Resources.ModuleParameterTypeNotSupported);
        }

        /// <summary>
        /// Имя параметра.
        /// </summary>
        string name;

        /// <summary>
        /// Значение параметра.
        /// </summary>
        object value;

        /// <summary>
        /// Адрес параметра.
        /// </summary>
        int address;

        /// <summary>
        /// Тип параметра.
        /// </summary>
        Type typeParameter;

        /// <summary>
        /// Сообщение об ошибке записи параметра.
        /// </summary>
        string _error;

        /// <summary>
        /// Размер параметра.
        /// </summary>
        byte sizeData;

        /// <summary>
        /// Имя группы.
        /// </summary>
        string groupName;

        /// <summary>
        /// Минимальное значение параметра.
        /// </summary>
        string minValue;

        /// <summary>
        /// Максимальное значение параметра.
        /// </summary>
        string maxValue;

        /// <summary>
        /// Описание параметра.
        /// </summary>
        string descriptor;

        /// <summary>
        /// Значение по умолчанию.
        /// </summary>
        string defaultValue;

        /// <summary>
        /// Значение параметра, прочитанное из файла.
        /// </summary>
        string valueFromString;

        /// <summary>
        /// Таблица, сопоставляющая типы и методы для приведения типов параметров на C# к бинарному представлению.
        /// </summary>
        static readonly Dictionary<Type, GetBinaryData> typesConverter = InitializeTypesConverter();

        /// <summary>
        /// Сигнатура метода получения бинарного представления.
        /// </summary>
        /// <param name="value">Преобразуемое значение.</param>
        /// <returns>Бинарное представление указанного значения.</returns>
        delegate byte[] GetBinaryData(object value);
    }
}
