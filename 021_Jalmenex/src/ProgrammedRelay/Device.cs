using System;
using System.Collections.Generic;
using System.IO.Ports;

namespace Jalmenex.ProgrammedRelay
{
  /// <summary>
  /// Прибор, подключенный к последовательному порту.
  /// </summary>
  public class Device
  {
    //=== Данные класса =========================================================

    /// <summary>
    /// Код команды начала загрузки программы. Код прибора в коде не задан: это выбор программы,
    /// на который отвечает заглушка прибора (stubs/RelayDevice).
    /// </summary>
    private const Byte LoadCommand = 0x4C;

    /// <summary>
    /// Последовательный порт прибора (по умолчанию COM1, 9600, 8, нет, 1).
    /// </summary>
    private SerialPort port = new SerialPort();

    //=== Члены класса ==========================================================

    //--- Свойства -----------------------------------------------------------

    /// <summary>
    /// Имя порта.
    /// </summary>
    public String PortName
    {
      get { return port.PortName; }
      set { port.PortName = value; }
    }

    /// <summary>
    /// Скорость обмена.
    /// </summary>
    public Int32 BaudRate
    {
      get { return port.BaudRate; }
      set { port.BaudRate = value; }
    }

    /// <summary>
    /// Длина слова данных.
    /// </summary>
    public Int32 DataBits
    {
      get { return port.DataBits; }
      set { port.DataBits = value; }
    }

    /// <summary>
    /// Контроль четности.
    /// </summary>
    public Parity Parity
    {
      get { return port.Parity; }
      set { port.Parity = value; }
    }

    /// <summary>
    /// Количество стоп-бит.
    /// </summary>
    public StopBits StopBits
    {
      get { return port.StopBits; }
      set { port.StopBits = value; }
    }

    /// <summary>
    /// Базовый адрес прибора.
    /// </summary>
    public Int32 AddressDevice { get; set; }

    //--- Методы -------------------------------------------------------------

    /// <summary>
    /// Открытие порта.
    /// </summary>
    public void OpenPort()
    {
      port.ReadTimeout = 1000;
      port.Open();
    }

    /// <summary>
    /// Закрытие порта.
    /// </summary>
    public void ClosePort()
    {
      if (port.IsOpen)
        port.Close();
    }

    /// <summary>
    /// Отправка команды начала загрузки программы: адрес прибора и код команды.
    /// </summary>
    public void SendLoadCmd()
    {
      List<Byte> output = new List<Byte>();
      EncodeToJalmenex(new List<Byte> { (Byte)AddressDevice, LoadCommand }, output);
      output.Add(0x0A);
      port.Write(output.ToArray(), 0, output.Count);
    }

    /// <summary>
    /// Передача пакета и прием ответа.
    /// </summary>
    /// <param name="output">Передаваемые байты.</param>
    /// <param name="input">Принятые байты.</param>
    /// <param name="answer">Байт подтверждения: ответ из него одного принимается сразу,
    /// иной ответ читается до истечения времени ожидания.</param>
    public void Transmit(List<Byte> output, List<Byte> input, Byte answer)
    {
      input.Clear();
      port.Write(output.ToArray(), 0, output.Count);
      try
      {
        do
          input.Add((Byte)port.ReadByte());
        while (input[0] != answer);
      }
      catch (TimeoutException)
      {
      }
    }

    /// <summary>
    /// Преобразование байтов в ASCII-представление: две шестнадцатеричные цифры на байт.
    /// </summary>
    /// <param name="source">Исходные байты.</param>
    /// <param name="destination">Список, в который добавляются символы.</param>
    public static void EncodeToJalmenex(List<Byte> source, List<Byte> destination)
    {
      foreach (Byte value in source)
        foreach (Char digit in value.ToString("X2"))
          destination.Add((Byte)digit);
    }
  }
}
