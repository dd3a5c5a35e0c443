namespace Jalmenex.LibraryGraphDisplay;

/// <summary>
/// Сообщение об удалении экранов.
/// </summary>
// ReSharper disable once InconsistentNaming
public sealed class ScreensRemovedMessage
{
	/// <summary>
	/// Конструктор.
	/// </summary>
	// ReSharper disable once InconsistentNaming
	public ScreensRemovedMessage(IEnumerable<Guid> screensId)
	{
		// The sequence is stored as given and not copied, so a lazy source is enumerated again by
		// each reader.
		Ids = screensId ?? throw new ArgumentNullException(nameof(screensId));
	}

	/// <summary>
	/// Id удаленных экранов.
	/// </summary>
	// ReSharper disable once InconsistentNaming
	public IEnumerable<Guid> Ids { get; }
}
