/*
 * Writes a reference to a constant kept in a separate constant table. It emits a header byte with
 * both low bits set, followed by the two bytes of the table id. Build stores the bytes in the
 * table before emitting the header and id.
 */
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay.Interfaces;
using System;
using System.Collections.Generic;

namespace Jalmenex.ProgrammableRelay.VisualStructures
{
    /// <summary>
    /// Ссылка на константное значение.
    /// </summary>
    public sealed class ConstantReferenceProperty : VisualBaseProperty
    {
        private readonly byte[] _data;
        private readonly IConstantManager _managerConstantMemory;

        /// <summary>
        /// Создает экземпляр ссылки константного значения.
        /// </summary>
        /// <param name="id">Идентификатор в визуализаторе.</param>
        /// <param name="data">Значение константы.</param>
        /// <param name="managerMemory">Менеджер под-таблицы констант.</param>
        public ConstantReferenceProperty(int id, byte[] data, IConstantManager managerMemory)
            : base(id)
        {
            _data = data;
            _managerConstantMemory = managerMemory;
        }

        /// <inheritdoc />
        protected internal override void Build(IDataWriter stream, ref int address)
        {
            var data = new List<byte> { (byte)(_id << VisualBaseObject.ShortOffsetSize | 3) };

            // The write has to come before GetLastId, so that the id read next belongs to these
            // bytes. Each Build call stores the constant again.
            _managerConstantMemory.Write(_data);

            // An id above 65535 makes Convert.ToUInt16 throw. The reference always takes 3 bytes.
            data.AddRange(BitConverter.GetBytes(Convert.ToUInt16(_managerConstantMemory.GetLastId())));

            var toWrite = data.ToArray();

            stream.Write(toWrite);

            address += toWrite.Length;
        }
    }
}
