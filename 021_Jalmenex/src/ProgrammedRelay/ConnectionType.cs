namespace Jalmenex.ProgrammedRelay
{
	/// <summary>
	/// Тип соединения между входными перемемнными
	/// </summary>
	public enum ConnectionType: int
	{
		/// <summary>
		/// Логическое И
		/// </summary>
		And = 0x00,
		/// <summary>
		/// Логическое ИЛИ
		/// </summary>
		Or = 0x01,
		/// <summary>
		/// Неизвестное
		/// </summary>
		None = 0xFF
	}
}
