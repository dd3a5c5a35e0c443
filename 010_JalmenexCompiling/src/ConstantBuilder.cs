/*
 * Appends a constant to the code as raw bytes, chosen by the contract's ValueType: Real goes
 * through ConverterEx, String is encoded with code page 1251, and any other type becomes a
 * four-byte BitConverter integer; the bytes are also returned.
 */
using Jalmenex.General;
using Jalmenex.ProgrammableRelay;
using System;
using System.Text;

namespace Jalmenex.Compiling
{
  /// <summary> Построитель кода константы</summary>
  internal sealed class ConstantBuilder
  {
    ///<summary> Добавляет в код константу заданного типа</summary>
    internal static Object Build(ProgramCode program, IBuilderContract ibc)
    {
      var objvalue = ibc.GetValueToBuilder("Value", program);
      Byte[] buffer;
      switch ((VariableType)ibc.GetValueToBuilder("ValueType", program))
      {
      	case VariableType.Real:
      		buffer = Jalmenex.General.ConverterEx.ChangeType<Single>(objvalue);					
      		break;
      	case VariableType.String:
        	buffer = Encoding.GetEncoding(1251).GetBytes(objvalue.ToString());
        	break;
      	default:
        	// Narrows through Int64 to Int32, which keeps the low 32 bits in an unchecked context,
        	// so 4294967297 becomes 1.
        	buffer = BitConverter.GetBytes((Int32)Convert.ToInt64(objvalue));
        	break;
      }      
      program.AddConstantBlockToCode(buffer);
      return buffer;
    }
  }
}
