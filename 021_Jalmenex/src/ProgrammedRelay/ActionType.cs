namespace Jalmenex.ProgrammedRelay
{
	/// <summary>
	/// Действия
	/// </summary>
	public enum ActionType: int
	{
		/// <summary>
		/// Установка в 1
		/// </summary>
		Set = 0,
		/// <summary>
		/// Установка в 0
		/// </summary>
		Reset = 1,
		/// <summary>
		/// Запоминание
		/// </summary>
		Store = 2,
		/// <summary>
		/// Задержка включения (ВЗ)
		/// </summary>
		DelayedOn = 3,
		/// <summary>
		/// Задержка выключения (ВЫ)
		/// </summary>
		DelayedOff = 4,
		/// <summary>
		/// Ограничение длительности включения (ОИ)
		/// </summary>
		TemporalOn = 5,
		/// <summary>
		/// Ограничение длительности выключения (ОВ)
		/// </summary>
		TemporalOff = 6,
		/// <summary>
		/// Формирование импульса (ИМП)
		/// </summary>
		Pulse = 7,
		/// <summary>
		/// Счётчик (СЧ)
		/// </summary>
		Counter = 8
	}
}
