using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings
{
	/// <summary>
	/// Интерфейс для валидации значений диапазона значений для привязанной переменной.
	/// </summary>
	public interface IBindedVariableRangeValueValidator
	{
		/// <summary>
		/// Определяет допустимость переданного значения <paramref name="value"/> для диапазона привязанной переменной.
		/// </summary>
		/// <param name="value">Значение диапазона значений.</param>
		/// <returns>Сообщение об ошибке, если переданное значение <paramref name="value"/> не удовлетворяет условиям для диапазона,
		/// либо <see langword="null"/>, если значение <paramref name="value"/> удовлетворяет условиям для диапазона.</returns>
		string IsValid(uint value);
	}
}
