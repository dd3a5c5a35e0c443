/*
 * Wraps another TypeConverter so that an unsigned 32-bit value is shown as binary digits with a
 * trailing 'b' and can be typed back in that form. ConvertTo lets the inner converter parse string
 * input, then builds the digit string itself for string targets and passes every other target on.
 * ConvertFrom turns binary text into decimal invariant-culture text and then hands it, or any text
 * without the suffix, to the inner converter, which decides the final type and range.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Jalmenex.ExternalInterfaces.TypeConverters
{
    /// <summary>
    /// Конвертер цепочки битов (для битовых масок)
    /// </summary>
    public sealed class BitMaskStringConverter : TypeConverter
    {
        private readonly TypeConverter _typeConverter;

        public BitMaskStringConverter(TypeConverter typeConverter)
        {
            _typeConverter = typeConverter;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // A string is first parsed by the inner converter so that Convert.ToUInt32 receives a
            // number.
            if (value is string)
                value = _typeConverter.ConvertFrom(value);

            if (destinationType == typeof(string))
            {
                var newValue = Convert.ToUInt32(value);
                // Bits 0..31 are tested, reversed so the highest bit comes first, and leading
                // zeros are dropped; 5 gives "101b" and 0 gives "0b" through DefaultIfEmpty.
                return new string(Enumerable.Range(0, 32)
                               .Select(item => ((newValue & (0x1 << item)) != 0) ? '1' : '0')
                               .Reverse().SkipWhile(item => item == '0').DefaultIfEmpty('0').ToArray()) + 'b';
            }
            return _typeConverter.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            
            if (value is not string text)
                throw new NotSupportedException();

            // Only trailing spaces are removed, so a leading space stays and is reported as a
            // wrong symbol.
            text = text.TrimEnd(' '); // Обрезать справа пробелы
            if (text.EndsWith("b") || text.EndsWith("B"))
            {
                // Строка содержит только двоичные цифры?
                char[] symbols = text.ToCharArray()
                    .Reverse() // Текст читается с конца
                    .Skip(1) // Пропускаем символ 'b'
                    .ToArray();
                // Except returns distinct characters, so each wrong symbol appears once in the
                // message.
                var wrongSymbols = symbols.Except(new[] { '1', '0' }).ToList();
                if (wrongSymbols.Count > 0)
                {
                    throw new FormatException(string.Format(Properties.Resources.WrongSymbols, string.Join(",", wrongSymbols)));
                }

                var bit = 0;
                // Symbols run least significant first, so the index is the bit number: "110b"
                // reads "011" and gives 6, passed on as "6"; a bare "b" gives 0.
                text = symbols.Aggregate<char, uint>(0, (u, c) =>
                {
                    if (c != '0')
                        u |= (uint)(0x1 << bit);
                    bit++;
                    return u;
                }).ToString(CultureInfo.InvariantCulture);
            }
            // Text without the suffix reaches the inner converter unchanged.
            return _typeConverter.ConvertFrom(context, culture, text);
        }
    }
}
