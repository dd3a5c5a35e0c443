using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.Properties;

namespace Jalmenex.ProgrammableRelay.Structures
{
    /// <summary>
    /// Предоставляет возможность настроить обновление переменных, находящихся на уровне переферии. 
    /// </summary>
    public sealed class SyncTableVer2 : ISyncTable
    {
        /// <summary>
        /// Размер входного массива обновления.
        /// </summary>
        int in_size;

        /// <summary>
        /// Размер выходного массива обновления.
        /// </summary>
        int out_size;

        /// <summary>
        /// Адрес входного буфера обновления.
        /// </summary>
        [BingoField(BingoFieldType.Pointer)]
        int pin;

        /// <summary>
        /// Адрес выходного буфера обновления.
        /// </summary>
        [BingoField(BingoFieldType.Pointer)]
        int pout;

        /// <summary>
        /// Адрес буфера для хранения сетевых входов.
        /// </summary>
        [BingoField(BingoFieldType.Pointer)]
        int pout2;

        /// <summary>
        /// Входной буфер обновления переменных.
        /// </summary>
        [BingoArray(LengthSizeOf = 4)]
        Series200.SyncTableArea[] _areas = new Series200.SyncTableArea[0];

        /// <summary>
        /// Буфер начальных присваиваний фоноывых преременных
        /// </summary>
        [BingoArray]
        private byte[] _initInputArea = new byte[0];

        /// <summary>
        /// Буфер начальных присваиваний выходных преременных
        /// </summary>
        [BingoArray]
        private byte[] _initOutputArea = new byte[0];

        /// <summary>
        /// Получает и задает размер входного массива обновления.
        /// </summary>
        internal Int32 InSize
        {
            get { return in_size; }
            set { in_size = value; }
        }

        /// <summary>
        /// Получает и задает размер выходного массива обновления.
        /// </summary>
        public Int32 OutSize
        {
            get { return out_size; }
            set { out_size = value; }
        }

        /// <summary>
        /// Получает или задает адрес входного буфера обновления.
        /// </summary>
        public int AddressInput
        {
            get { return pin; }
            set { pin = value; }
        }

        /// <summary>
        /// Получает или задает адрес выходного буфера обновления.
        /// </summary>
        public int AddressOutput
        {
            get { return pout; }
            set { pout = value; }
        }

        /// <summary>
        /// Получает или задает адрес буфера для хранения сетевых входов.
        /// </summary>
        public int AddressGlobalBuffer
        {
            get { return pout2; }
            set { pout2 = value; }
        }

        public IList<Series200.SyncTableArea> Areas
        {
            get { return _areas; }
        }

        public byte[] InitInputArea
        {
            get { return _initInputArea; }
            set { _initInputArea = value; }
        }

        public byte[] InitOutputArea
        {
            get { return _initOutputArea; }
            set { _initOutputArea = value; }
        }

        /// <summary>
        /// address is not changed here; this only fixes the areas and the sizes of the init
        /// buffers.
        /// </summary>
        public void Build(IEnumerable<Series200.SyncTableArea> areas, Bingo bingo, ref int address)
        {
            if (bingo == null)
                throw new ArgumentNullException("bingo");
            // The areas are copied into an array, replacing the previous ones, and are later
            // written with a 4-byte count.
            _areas = areas.ToArray();
            // Вычисление начального размера области фоновых переменных.
            if (_initInputArea.Length == 0)
                _initInputArea = new byte[InSize];
            else if (_initInputArea.Length != InSize)
                throw new GeneratorException();
            // Вычисление начального размера области выходных переменных.
            if (_initOutputArea.Length == 0)
                _initOutputArea = new byte[OutSize];
            else if (_initOutputArea.Length != OutSize)
                throw new GeneratorException();
        }
    }
}
