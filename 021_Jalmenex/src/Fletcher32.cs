using System;

namespace Jalmenex
{
    //Подсчет контрльной суммы.

    /// <summary>
    /// Подсчет контрольной суммы Fletcher32.
    /// </summary>
    public sealed class Fletcher32
    {
        /// <summary>
        /// Запрет создания класса. 
        /// </summary>
        private Fletcher32()
        {
        }

        /// <summary>
        /// Подсчет контрольной суммы.
        /// </summary>
        /// <param name="checksum">Текущее состояние контрольной суммы. Обычно 0.</param>
        /// <param name="data">Данные для подсчета контрольной суммы.</param>
        /// <returns>Подсчитанная контрольная сумма.</returns>
        internal static UInt32 Checksum(UInt32 checksum, byte[] data)
        {
            // A null array throws here at data.Length.
            return Checksum(checksum, data, 0, data.Length);
        }

        /// <summary>
        /// Подсчет контрольной суммы.
        /// </summary>
        /// <param name="checksum">Текущее состояние контрольной суммы. Обычно 0.</param>
        /// <param name="data">Данные для подсчета контрольной суммы.</param>
        /// <param name="offset">Смещение в блоке данных начиная с которого произодится 
        /// подсчет контрольной суммы.</param>
        /// <param name="count">Количество байт для подсчета контрольной суммы.</param>
        /// <returns>Подсчитанная контрольная сумма.</returns>
        internal static UInt32 Checksum(UInt32 checksum, byte[] data, int offset, int count)
        {
            // Data is read as 16-bit little-endian words, and an odd count pads the last word with
            // a zero high byte. Both sums are kept to 16 bits by masking. Bytes {0x01, 0x02} from
            // state 0 give sum1 0x0201, sum2 0x0201 and the result 0x02010201.
            for (int i = offset; i < offset + count; i +=2)
            {
                UInt32 sum1 = (checksum& 0xffff);
                UInt32 sum2 = (checksum >> 16) & 0xffff;
                UInt32 first  = (UInt32)data[i];
                UInt32 second = (UInt32)(i - offset == count-1 ? 0 : (UInt32)data[i+1]);
                sum1 += (second << 8) | first;
                sum1 &= 0xffff;
                sum2 += sum1;
                sum2 &= 0xffff;

                checksum = (UInt32)(sum1 | (sum2 << 16));
            }
            return checksum;
        }

        /// <summary>
        /// Корректировка контрольной суммы.
        /// </summary>
        /// <param name="checksum">Нескорректированная контрольная сумма.</param>
        /// <returns>Скорректированная контрольная сумма.</returns>
        internal static UInt32 Complement(UInt32 checksum)
        {
           
            // Unary minus on a uint yields a long, and the 0xffff mask keeps its low 16 bits. This
            // gives the value for which sum1 + sum2 + complement is 0 mod 65536.
            UInt32 complement = (UInt32)((-((checksum & 0xffff) +
                ((checksum >> 16) & 0xffff))) & 0xffff);
            UInt32 high = (checksum >> 16) & 0xffff;

            // Both halves go out byte-swapped: the complement in the top 16 bits and sum2 in the
            // low 16. For 0x02010201 the complement is 0xFBFE and the result 0xFEFB0102.
            return (UInt32)((complement & 0xff) << 24) | ((complement & 0xff00) << 8)
              | ((high & 0xff) << 8) | ((high >> 8) & 0xff);
        }
    }
}
