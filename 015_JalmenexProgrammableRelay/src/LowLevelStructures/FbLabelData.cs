using System;
using System.Runtime.InteropServices;

namespace Jalmenex.ProgrammableRelay.LowLevelStructures
{
    /// <summary>
    /// Метка для быстрого перехода.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public sealed class FbLabelData
    {
        /// <summary>
        /// _net and _offset share their bytes with Value: _net sits in bytes 0 and 1, _offset in
        /// bytes 2 and 3. On a little-endian host net 1 and offset 0x20 give Value 0x00200001.
        /// </summary>
        [FieldOffset(0)]
        private readonly UInt16 _net;
        [FieldOffset(2)]
        private readonly UInt16 _offset;

        [field: FieldOffset(0)]
        public UInt32 Value { get; }


        /// <summary>
        /// Инициализирует объект <see cref="FbLabelData"/>
        /// </summary>
        /// <param name="net">Номер сети метки.</param>
        /// <param name="offset">Смещение метки</param>
        public FbLabelData(UInt16 net, UInt16 offset)
        {
            _net = net;
            _offset = offset;
        }

        public override string ToString()
        {
            return $"[Номер сети={_net}, смещение=0x{_offset:X}]";
        }
    }
}
