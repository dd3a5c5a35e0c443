/*
 * Computes a CRC-32 over 32-bit words with polynomial 0x04C11DB7, shifting most significant bit
 * first, with no bit reflection and no final XOR, seeded by initialValue.
 */
using System.Collections.Generic;
using Jalmenex.ProgrammableRelay.Properties;
using System;

namespace Jalmenex.ProgrammableRelay
{
    public sealed class CheckSumCrc32
    {
        /// <summary>
        /// Вычисление CheckSum для контроллера STM32
        /// </summary>
        /// <param name="data">Набор данных</param>
        /// <param name="offset">Смещение по массиву</param>
        /// <param name="count">Количество байт для обработки</param>
        /// <param name="initialValue">Начальное значение</param>
        /// <returns></returns>
        public static uint CheckSumStm32(IList<byte> data, int offset, int count, uint initialValue)
        {
            if (offset % 4 != 0) { throw new ArgumentException(Resources.OffsetMustBeDiv4); }
            if (data.Count % 4 != 0) { throw new ArgumentException(Resources.DataLengthMustBeDiv4); }

            byte[] bytes = new byte[data.Count];
            data.CopyTo(bytes, 0);

            uint checkSum = initialValue;
            // The index runs from offset while it stays below count, so count is compared as an
            // absolute index. Each word is read in host byte order and XORed into the register
            // before 32 shift steps.
            for (int i = offset; i < count; i += 4)
            {
                checkSum ^= BitConverter.ToUInt32(bytes, i);
                for (int j = 0; j < 32; j++)
                {
                    checkSum = ((checkSum & 0x80000000) != 0) ? (checkSum << 1) ^ 0x04C11DB7 : (checkSum << 1);
                }
            }
            return checkSum;
        }
    }
}
