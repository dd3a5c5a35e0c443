namespace Jalmenex.LibraryGraphDisplay;

/// <summary>
/// Сообщение о необходимости выполнить команду "отменить" для экрана.
/// </summary>
public sealed class ScreenUndoCommandMessage
{
	/// <summary>
	/// Конструктор.
	/// </summary>
	public ScreenUndoCommandMessage(Guid screenId)
	{
		// Guid.Empty is accepted here, unlike ScreenRemovedMessage.
		Id = screenId;
	}

	/// <summary>
	/// Id экрана.
	/// </summary>
	public Guid Id { get; }
}
