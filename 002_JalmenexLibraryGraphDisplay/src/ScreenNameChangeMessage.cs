namespace Jalmenex.LibraryGraphDisplay;

/// <summary>
/// Сообщение об изменении имени экрана.
/// </summary>
public sealed class ScreenNameChangeMessage
{
	/// <summary>
	/// Конструктор.
	/// </summary>
	public ScreenNameChangeMessage(Guid id, string name, string fullName)
	{
		Id = id;
		// Null names become empty strings, so Name and FullName are never null here, unlike
		// GroupNameChangeMessage, which throws.
		Name = name ?? "";
		FullName = fullName ?? "";
	}

	/// <summary>
	/// Уникальный id.
	/// </summary>
	public Guid Id { get; }

	/// <summary>
	/// Имя экрана.
	/// </summary>
	public string Name { get; }

	/// <summary>
	/// Полное имя.
	/// </summary>
	public string FullName { get; }
}
