namespace Jalmenex.LibraryGraphDisplay;

/// <summary>
/// Сообщения об исполнении команды панели инструментов от хоста.
/// </summary>
public sealed class HostToolbarCommandExecutedMessage
{
	/// <summary>
	/// Конструктор.
	/// </summary>
	public HostToolbarCommandExecutedMessage(Guid cmmandId)
	{
		// Id holds the identifier of the toolbar command that was executed.
		Id = cmmandId;
	}

	/// <summary>
	/// Id исполненной кнопки.
	/// </summary>
	public Guid Id { get; }
}
