using System;
using System.Text;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.Compiling
{
  public static class StackToStackBuilder
  {
    /// <summary>
    /// Копирование значений от сурсового стекового значения, с одинаковым смещением до 
    /// сурсового стекового значения
    /// </summary>
    /// <param name="program"></param>
    /// <param name="sourceStackCellIndex"> Индекс сурсового исходящий стековой ячейки. 0(t) 1(t-1) 2(t-2) и т.д.</param>
    /// <param name="destStackCellIndex"> Индекс конечной исходящий стековой ячейки. 0(t) 1(t-1) 2(t-2) </param>
    /// <param name="stackCellCount"> Количество данных. </param>
    /// <param name="instructionSize"> Размер данных для задачи. Автоматически определяет какую применить FB функцию. </param>
    public static void Build(ProgramCode program, Int32 sourceStackCellIndex, Int32 destStackCellIndex, Int32 stackCellCount, Int32 instructionSize)
    {
      // The three operands are emitted in this order before the opcode: source, destination,
      // count.
      program.AddDataToCode(GetDataByInstructionSize(sourceStackCellIndex, instructionSize));
      program.AddDataToCode(GetDataByInstructionSize(destStackCellIndex, instructionSize));
      program.AddDataToCode(GetDataByInstructionSize(stackCellCount, instructionSize));
      program.AddFunctionalBlockToCode(FB.STACKTOSTACK);
    }

    /// <summary>
    /// Width must be 1, 2 or 4; any other width throws NotSupportedException. For widths 1 and 2,
    /// Convert throws OverflowException if the value does not fit, for example 300 with width 1.
    /// Width 4 writes the value unchecked.
    /// </summary>
    private static Byte[] GetDataByInstructionSize(int value, int instructionSize)
    {
      Byte[] data;
      switch (instructionSize)
      {
        case 1: data = new[] { Convert.ToByte(value) }; break;
        case 2: data = BitConverter.GetBytes(Convert.ToUInt16(value)); break;
        case 4: data = BitConverter.GetBytes(value); break;
        default:
          throw new NotSupportedException();
      }

      return data;
    }
  }
}
