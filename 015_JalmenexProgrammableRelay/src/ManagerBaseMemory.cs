using System.Collections.Generic;
using System.IO;

namespace Jalmenex.ProgrammableRelay
{
  /// <summary>
  /// Базовый класс. Производные классы устанавливают последовательность, в которой заполняется память логикой
  /// </summary>
  public abstract class ManagerBaseMemory
  {
    //Первоначальный адрес
    protected readonly int _startingAddress;

    /// <summary>
    /// Текущий адрес
    /// </summary>
    internal abstract int Address { get; set; }

    /// <summary>
    /// Запись в буфер. Буфер пишется в память
    /// </summary>
    /// <param name="data">Записываемые данные</param>
    internal abstract void Write(IList<byte> data);

    /// <summary>
    /// Пишет пямять в поток
    /// </summary>
    /// <param name="stream">Поток</param>
    internal abstract void WriteTo(Stream stream);

    /// <summary>
    /// Последний выданный адрес
    /// </summary>
    internal abstract uint GetLastAddress();

    /// <summary>
    /// Распакованный буфер. (Развернутая память)  
    /// </summary>
    internal abstract IEnumerable<byte> GetBuffer();

    /// <summary>
    /// Объем выделенной памяти
    /// </summary>
    internal int Size
    {
      get
      {
        // Bytes taken since the start, e.g. start 100 and current address 164 give 64.
        return Address - _startingAddress;
      }
    }

    /// <summary>
    /// Fixed at construction; Size is measured from it, so it must not move while memory is filled.
    /// </summary>
    internal int StartingAddress
    {
      get
      {
        return _startingAddress;
      }
    }
    protected ManagerBaseMemory(int startingAddress)
    {
      _startingAddress = startingAddress;
    }
  }
}
