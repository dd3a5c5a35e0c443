/*
 * Keeps only a current memory address, with no backing buffer; the address is freely read and set,
 * and every write or buffer operation throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Jalmenex.ProgrammableRelay
{
  /// <summary>
  /// Хранит только текущий адрес памяти
  /// </summary>
  public sealed class ManagerAddress : ManagerBaseMemory
  {
    private int _address;
    internal ManagerAddress(int startingAddress)
      : base(startingAddress)
    {
      _address = startingAddress;
    }

    /// <summary>
    /// Settable here, so the inherited Size equals the last value set minus the starting address;
    /// starting at 16 and set to 40 gives 24.
    /// </summary>
    internal override int Address
    {
      get
      {
        return _address;
      }
      set
      {
        _address = value;
      }
    }

    internal override void Write(IList<byte> data)
    {
      throw new NotSupportedException();
    }

    internal override void WriteTo(Stream stream)
    {
      throw new NotSupportedException();
    }

    internal override uint GetLastAddress()
    {
      throw new NotSupportedException();
    }

    internal override IEnumerable<byte> GetBuffer()
    {
      throw new NotSupportedException();
    }
  }
}
