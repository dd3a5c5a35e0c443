using System;

namespace Jalmenex.ProgrammableRelay
{
  /// <summary>
  /// Базовый класс 
  /// </summary>
  public abstract class MemoryBaseManager
  {
    /// <summary>
    /// Функции выделения памяти
    /// </summary>
    protected Func<int, int> funcAllocateMemory;

    /// <summary>
    /// Следующий адрес для выделения памяти
    /// </summary>
    protected int addressMemory;

    /// <summary>
    /// Called after every allocation step, so a derived class can reject an address that goes past
    /// its memory range.
    /// </summary>
    protected abstract void CheckAddress();

    //Используемый вариант пользователем архитектуры
    protected Architecture _architecture;
    public int AddressMemory
    {
      get { return addressMemory; }
    }


    /// <summary>
    /// Добавляет функцию выделения памяти
    /// </summary>
    /// <param name="func">Функция выделения памяти</param>
    public void AddFuncAllocateRam(Func<int, int> func)
    {
      // Delegates are combined, so adding the same function twice runs it twice.
      this.funcAllocateMemory += func;
    }
    /// <summary>
    /// Запускает выделение памяти
    /// </summary>
    internal void RunAllocateMemory()
    {
      // Runs in the order added, each function getting the previous result, so order sets the
      // layout. Throws if no function was added.
      foreach (Func<int, int> f in funcAllocateMemory.GetInvocationList())
      {
        addressMemory = f(addressMemory);
        CheckAddress();
      }
    }

    /// <summary>
    /// Получение адреса памяти с учетом выравнивания
    /// </summary>
    /// <param name="address">Текущий адрес памяти</param>
    /// <param name="size">Выделяемый размер памяти</param>
    /// <returns>Адрес с учетом выравнивания</returns>
    public int GetNextAddress(int address, int size)
    {
      address += size;
      // Padding is computed from size, not from the address, so the result is aligned only if the
      // address was aligned before.
      return address + Bingo.GetPadding(size, _architecture.Alignment);
    }

    internal void AllocateSize(int size)
    {
      // Every allocation advances the shared next address, and CheckAddress runs after it.
      addressMemory = GetNextAddress(this.addressMemory, size);
      CheckAddress();
    }
  }


}
