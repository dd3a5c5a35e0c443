using Jalmenex.General;
using Jalmenex.ProgrammableRelay;
using System;
using System.Linq;
using Jalmenex.Compiling.Properties;

namespace Jalmenex.Compiling
{
  /// <summary>
  /// Построитель кода записи в переменную FB
  /// </summary>
  public static class StoreFbBuilder
  {
    /// <summary>
    /// Создает объект FunctionalBlockInstance и заполняет поля входными данными
    /// согласно навигатору IBuilderContract
    /// </summary>
    internal static Object Build(ProgramCode program, IBuilderContract ibc)
    {
      // Т.к. сохраняем в FB, т.е. по сути эмулируем переменные типа структуры, то ramtype обязательно должно быть DRAM/DRAM2
			var builderContract = (IBuilderContract)ibc.GetValueToBuilder("ValueType", program);		
			// Passing true asks for Dram placement in the variable that depends on isShareData.
			// This only takes effect if this call is the one that creates the instance.
			var instancefb = BuilderFactory.FactoryAlternative[builderContract.IdFB](program, true, builderContract);
			// Emits the constant 1 and records it on the compile-time stack, then pops it straight
			// away, so the modelled stack depth is unchanged.
			var data = BitConverter.GetBytes((UInt32)1);
			program.AddConstantBlockToCode(data);
      program.PushStackValue(data);
      program.PopStackCell();
			int index = (Int32)ibc.GetValueToBuilder("Value", program);
			// дабы исключить проблемы совместимости добавил проверку варга на DRAM
			var variable = instancefb.GetVariables().ElementAt(index);
			// The target variable must have Dram placement. ElementAt throws if the index is out
			// of range, before this check is reached.
			if (variable == null || variable.Template.StorageType != StorageType.Dram)
			{
				throw new ProgrammableRelayException(Resources.FbVariableIsNotBeRAM);
			}
      program.AddInterceptorBlockToCode(index, instancefb, (FB)ibc.IdFB);
      return instancefb;
		}
	}
}
