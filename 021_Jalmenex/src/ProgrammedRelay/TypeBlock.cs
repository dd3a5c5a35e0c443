using System;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ProgrammedRelay
{
	/// <summary>
	/// Типы блоков логической цепи.
	/// </summary>
	internal static class TypeBlock
	{
		/// <summary>
		/// Типы контактов: вход, выход, переменная.
		/// </summary>
		internal static readonly String[] strContactBlock = { "Вход", "Выход", "Переменная" };

		/// <summary>
		/// Тип памяти каждого типа контакта из strContactBlock.
		/// </summary>
		internal static readonly StorageType[] storageContactBlock = { StorageType.Input, StorageType.Output, StorageType.Temporal };

		/// <summary>
		/// Действия в порядке значений ActionType.
		/// </summary>
		internal static readonly String[] strActionBlock = { "Установка в 1", "Установка в 0", "Запоминание",
			"Задержка включения (ВЗ)", "Задержка выключения (ВЫ)", "Ограничение длительности включения (ОИ)",
			"Ограничение длительности выключения (ОВ)", "Формирование импульса (ИМП)", "Счётчик (СЧ)" };

		/// <summary>
		/// Логические операции в порядке значений ConnectionType.
		/// </summary>
		internal static readonly String[] strOperationBlock = { "И", "ИЛИ" };
	}
}
