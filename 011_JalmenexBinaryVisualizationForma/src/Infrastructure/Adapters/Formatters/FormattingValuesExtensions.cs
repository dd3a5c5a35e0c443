/*
 * Extension helpers that turn a byte into a one-element array and a uint into the four bytes
 * BitConverter gives, in the machine's byte order.
 */
using System;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    internal static class FormattingValuesExtensions
    {
        public static byte[] ToFormat(this byte value)
        {
            return new[] {value};
        }
        
        public static byte[] ToFormat(this uint value)
        {
            return BitConverter.GetBytes(value);
        }
    }
}
