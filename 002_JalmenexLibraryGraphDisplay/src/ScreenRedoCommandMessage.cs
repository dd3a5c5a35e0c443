namespace Jalmenex.LibraryGraphDisplay;

/// <summary>
/// Сообщение о необходимости выполнить команду "повторить" для экрана.
/// </summary>
public sealed class ScreenRedoCommandMessage
{
	/// <summary>
	/// Конструктор.
	/// </summary>
	public ScreenRedoCommandMessage(Guid screenId)
	{
		// The screen id is not checked, and Guid.Empty is accepted.
		Id = screenId;
	}

	/// <summary>
	/// Id экрана.
	/// </summary>
	public Guid Id { get; }
}
