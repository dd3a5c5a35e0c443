using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalmenex.ProgrammableRelay.Properties;

namespace Jalmenex.ProgrammableRelay
{
  /// <summary>
  /// В памяти осуществляет запись массивов постоянной длины через метод WriteTo
  /// </summary>
  public sealed class ManagerConstantMemory : ManagerBaseMemory
  {
    /// <summary>
    /// Предварительная деонформация данных
    /// </summary>
    private readonly List<byte> _buffer;
    /// <summary>
    /// Формируемый id.  
    /// </summary>
    /// <remarks>
    /// Старший бит id: 0 - размер записан одним байтом, 1 - размер записан 4 байтами
    /// </remarks>
    private uint _nextId;

    public ManagerConstantMemory(int startingAddress)
      : base(startingAddress)
    {
      _buffer = new List<byte>();
    }

    internal override int Address
    {
      get
      {
        // Derived from the buffer length, so each Write moves the address by header plus data
        // size.
        return _buffer.Count + _startingAddress;
      }
      // The address follows the buffer and cannot be set directly.
      set { throw new NotSupportedException(); }
    }

    internal override void Write(IList<byte> data)
    {
      // Ids must fit in 15 bits because bit 15 carries the size-width flag, so writing stops once
      // the next id would exceed 32767.
      if ((_nextId + 1) > ushort.MaxValue / 2)
      {
        throw new ProgrammableRelayException(Resources.String44);
      }
      var size = data.Count;
      //Старший бит задает количество байт, определяющих размер
      ushort size_bit = (ushort)(size > byte.MaxValue ? 1 : 0);

      // Ids start at 1 and rise by one per write. For example, the third write of 300 bytes gives
      // 0x8003.
      ushort id = (ushort)((size_bit << 15) | (ushort)++_nextId);

      //Добавляем id
      _buffer.AddRange(BitConverter.GetBytes(id));

      //Добавляем размер
      _buffer.AddRange(size_bit == 1 ? BitConverter.GetBytes(size) : new byte[] { (byte)size });

      //Добавляем данные
      _buffer.AddRange(data);
    }

    internal override void WriteTo(Stream stream)
    {
      byte[] bytes = _buffer.ToArray();

      //Записываем структуру памяти в поток
      stream.Write(bytes, 0, bytes.Length);
    }

    internal override IEnumerable<byte> GetBuffer()
    {
      // Returns the live list, so later writes show up in what the caller holds.
      return _buffer;
    }

    internal override uint GetLastAddress()
    {
      // The last id issued, not a byte address; it is 0 before any write.
      return _nextId;
    }
  }
}
