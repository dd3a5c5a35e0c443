using System.Collections.Generic;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay.Interfaces;

namespace Jalmenex.ProgrammableRelay
{
	/// <summary>
	/// Описывает устройство ModBus.
	/// </summary>
	public interface IModbusDeviceInfo
	{
		/// <summary>
		/// Имя устройства.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Возвращает IEnumerable<IModBusVariableInfo> содержащий переменные для опроса сегмента.
		/// </summary>
		IEnumerable<IModbusVariableInfo> GetModbusVariables();

		/// <summary>
		/// Возвращает вещественную переменную буля в которую записывается состояние подключения по сети ModBus
		/// </summary>
		IRealVariable GetStatusRealVariable(ISeries200BuilderFacade builderFacade);

		/// <summary>
		/// Возвращает вещественную переменную для разрешения опроса.
		/// </summary>
		IRealVariable GetEnablePollingRealVariable(ISeries200BuilderFacade builderFacade);

        /// <summary>
        /// Признак того, что регистры в модбасе идут старший вперёд (ABCD в терминологии modbus.org)
        /// </summary>
        bool IsElderRegForward { get; }

        /// <summary>
        /// Признак того, что байты в регистре в модбасе идут старший вперёд (ABCD в терминологии modbus.org)
        /// </summary>
        bool IsElderByteForward { get; }
    }
}
