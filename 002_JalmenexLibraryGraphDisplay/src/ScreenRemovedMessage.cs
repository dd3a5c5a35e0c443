namespace Jalmenex.LibraryGraphDisplay;

/// <summary>
/// Сообщение об удалении экрана.
/// </summary>
public sealed class ScreenRemovedMessage
{
	/// <summary>
	/// Конструктор.
	/// </summary>
	public ScreenRemovedMessage(Guid screenId)
	{
		// Guid.Empty is rejected, but with ArgumentNullException rather than ArgumentException.
		if (screenId == default)
		{
			throw new ArgumentNullException(nameof(screenId));
		}

		Id = screenId;
	}

	/// <summary>
	/// Id удаленного экрана.
	/// </summary>
	public Guid Id { get; }
}
