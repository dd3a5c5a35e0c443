/*
 * Collects visualization constants into one byte buffer. Each record is a 2-byte header holding
 * the id and a length-width flag, then the length, then the data. Ids start at 1 and rise by one
 * per Write. Address is the starting address plus the bytes written so far and cannot be set.
 */
using System.Collections.Generic;
using System.IO;

using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.Properties;

namespace Jalmenex.ProgrammableRelay.Series200
{
    public sealed class VisualizationConstantManager : BaseAddressMemoryManager, IConstantManager
    {
        private readonly List<byte> _buffer;
        private uint _nextId;

        public VisualizationConstantManager(int startingAddress)
            : base(startingAddress)
        {
            _buffer = new List<byte>();
        }

        internal override int Address
        {
            get { return _buffer.Count + _startingAddress; }
            set { throw new NotSupportedException(); }
        }

        public void Write(IList<byte> data)
        {
            const int maxNextId = 0x7FFF;
            const int byteDataLength = 0xFF;
            const int isWordDataShift = 0xF;

            // The id is checked before it is stored, so a rejected write leaves both the counter
            // and the buffer unchanged.
            var nextId = _nextId + 1;
            if (nextId > maxNextId)
            {
                throw new ProgrammableRelayException(Resources.String44);
            }
            _nextId = nextId;

            var dataLength = data.Count;
            // Lengths up to 255 take one byte; longer lengths set bit 15 of the header.
            var isWordDataLength = dataLength > byteDataLength;
            var isWordLength = isWordDataLength ? 1 : 0;
            // Example: id 1 with 300 data bytes gives header 0x8001, then the four bytes
            // BitConverter produces for the Int32 300, then the data. Id 1 with 10 bytes gives
            // 0x0001, a single length byte 10, then the data.
            var packedData = (isWordLength << isWordDataShift) | (ushort) nextId;

            _buffer.AddRange(System.BitConverter.GetBytes((ushort) packedData));
            _buffer.AddRange(isWordDataLength
                ? System.BitConverter.GetBytes(dataLength)
                : new[] {(byte) dataLength});
            _buffer.AddRange(data);
        }

        internal void WriteTo(Stream stream)
        {
            var buffer = _buffer.ToArray();
            stream.Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Returns the live list, so later writes show up to a caller still holding it.
        /// </summary>
        internal IEnumerable<byte> GetBuffer()
        {
            return _buffer;
        }
        /// <summary>
        /// Last id handed out; 0 before any Write.
        /// </summary>
        public uint GetLastId()
        {
            return _nextId;
        }
    }
}
