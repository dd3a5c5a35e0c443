/*
 * Encode a byte as a one-byte array and a uint as four bytes in BitConverter's platform byte
 * order.
 */
using System;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    internal static class FormattingValuesExtensions
    {
        public static byte[] ToFormat(this byte value) => new[] { value };

        public static byte[] ToFormat(this uint value) => BitConverter.GetBytes(value);
    }
}
