using System.IO;
using System;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Разбивает программу на фреймы для записи в устройство.
    /// </summary>
    public class Frames
    {
        /// <summary>
        /// Возвращает количество фреймов для устройства.
        /// </summary>
        /// <param name="device">Описание устройства, для которого делается разбивка на фреймы.</param>
        /// <param name="program">Массив с данными программы.</param>
        /// <param name="length">Длина программы.</param>
        /// <param name="writer">Поток для записи данных.</param>
        /// <returns>Количество фреймов для устройства.</returns>
        public Int32 MakeFrames(DeviceDescription device, Byte[] program, Int32 length, BinaryWriter writer)
        {
            // Количество фреймов
            Int32 countFrames = 0;
            // Тип фрейма
            Int32 frameType = 1;

            // Фрейм данных для отправки
            Byte[] dataFrame = new Byte[device.FrameBlocks * 8];

            // Addresses are absolute device addresses, and the program index is the address minus
            // StartingAddress. A length of 0 puts endAddress below startAddress, so no frame is
            // written and 0 is returned.
            Int32 startAddress = device.StartingAddress;
            Int32 endAddress = startAddress + length - 1;

            while (startAddress <= endAddress)
            {
                MemoryStream memo = new MemoryStream();
                using (BinaryWriter writerData = new BinaryWriter(memo))
                {
                    // Blocks are 8 bytes and the count rounds up: 20 bytes left gives (20 + 7) / 8
                    // = 3 blocks, or 24 bytes, capped at FrameBlocks. program must hold length
                    // rounded up to a multiple of 8, or ConstrainedCopy throws.
                    Int32 frameDataBlock = Math.Min(device.FrameBlocks, (endAddress - startAddress + 1 + 7) / 8);

                    // The checksum is seeded with LoaderDeviceVersion in the upper 16 bits and
                    // LoaderVersion in the lower 16, so it depends on both versions.
                    UInt32 contrSum = (UInt32)(device.LoaderDeviceVersion << 16) | device.LoaderVersion;
                    // 14 header bytes, then data, then 4 checksum bytes: 3 blocks give 14 + 24 + 4
                    // = 42. This is written as a 4-byte little-endian prefix that the checksum
                    // does not cover.
                    Int32 length_F = 14 + frameDataBlock * 8 + 4;
                    writerData.Write(length_F);

                    // Подготовка данных
                    Array.ConstrainedCopy(program, startAddress - device.StartingAddress, dataFrame, 0, frameDataBlock * 8);

                    // The first argument is the block count, not bytes, so header byte 0 gets 3
                    // for a 24-byte frame.
                    FrameHeader frameHeader = new FrameHeader(frameDataBlock, frameType, startAddress, 0);

                    Byte[] frameHeaderBytes = frameHeader.GetBytes();
                    // Добавляем контр-сумму
                    contrSum = Fletcher32.Checksum(contrSum, frameHeaderBytes);

                    writerData.Write(frameHeaderBytes);

                    #region Добавляем контр-сумму
                    // Добавляем контр-сумму
                    contrSum = Fletcher32.Checksum(contrSum, dataFrame, 0, frameDataBlock * 8);
                    #endregion

                    writerData.Write(dataFrame, 0, frameDataBlock * 8);

                    // Добавляем дополнение для контр-суммы
                    Byte[] arrContSum = System.BitConverter.GetBytes(Fletcher32.Complement(contrSum));

                    #region Переворачивает, так как формат LowEndian
                    // BitConverter yields machine order, which is little-endian on x86. Reversed,
                    // the checksum goes out most significant byte first.
                    Array.Reverse(arrContSum);
                    #endregion
                    writerData.Write(arrContSum);

                    startAddress = startAddress + frameDataBlock * 8;

                    countFrames++;
                    // This must stay inside the using block: disposing writerData closes memo, and
                    // Length then throws. GetBuffer may be longer than the data, so only Length
                    // bytes are copied.
                    writer.Write(memo.GetBuffer(), 0, (Int32)memo.Length);
                }
            }
            return countFrames;
        }
    }

    /// <summary>
    /// Класс для создания поля наполнения фрейма.
    /// </summary>
    class FrameHeader
    {
        /// <summary>
        /// Номер поля длины.
        /// </summary>
        readonly Int32 fieldLength;

        /// <summary>
        /// Номер поля типа фрейма.
        /// </summary>
        readonly Int32 fieldType = 1;

        /// <summary>
        /// Номер поля адреса.
        /// </summary>
        readonly Int32 fieldAddress = 2;

        /// <summary>
        /// Номер поля количества слов для последовательной записи.
        /// </summary>
        readonly Int32 fieldChainBlock = 6;

        /// <summary>
        /// Поле созданного фрейма.
        /// </summary>
        Byte[] header = new Byte[14];

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="L">Длина поля данных во фрейме в байтах.</param>
        /// <param name="T">Тип фрейма.</param>
        /// <param name="A">Адрес слова, начиная с которого будет браться содержимое для заполнения.</param>
        /// <param name="H">Количество слов для последовательной записи.</param>
        internal FrameHeader(Int32 L, Int32 T, Int32 A, UInt64 H)
        {
            // Layout is byte 0 block count, byte 1 type, bytes 2-5 address, bytes 6-13 H, which
            // fills all 14 bytes. Only the low byte of L and T is kept, so 256 blocks would read
            // as 0.
            header[fieldLength] = (Byte)(L & 0xFF);
            header[fieldType] = (Byte)(T & 0xFF);

            // BitConverter gives 4 bytes for the Int32 A and 8 for the UInt64 H, both in machine
            // byte order.
            Byte[] addresBytes = System.BitConverter.GetBytes(A);

            System.Array.Copy(addresBytes, 0, header, fieldAddress, addresBytes.Length);

            addresBytes = System.BitConverter.GetBytes(H);

            System.Array.Copy(addresBytes, 0, header, fieldChainBlock, addresBytes.Length);
        }

        /// <summary>
        /// Возвращает заполненного фрейма.
        /// </summary>
        internal Byte[] GetBytes()
        {
            // Returns the internal array itself, so changes to it change this header.
            return header;
        }
    }
}
