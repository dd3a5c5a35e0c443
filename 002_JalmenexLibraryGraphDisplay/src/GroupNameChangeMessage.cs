namespace Jalmenex.LibraryGraphDisplay;

/// <summary>
/// Сообщение об имени группы.
/// </summary>
public sealed class GroupNameChangeMessage
{
	/// <summary>
	/// Конструктор.
	/// </summary>
	public GroupNameChangeMessage(Guid id, string name, string fullName)
	{
		Id = id;
		// Null names throw here, unlike ScreenNameChangeMessage, which replaces null with an empty
		// string.
		Name = name ?? throw new ArgumentNullException(nameof(name));
		FullName = fullName ?? throw new ArgumentNullException(nameof(fullName));
	}

	/// <summary>
	/// Id группы.
	/// </summary>
	public Guid Id { get; }

	/// <summary>
	/// Имя.
	/// </summary>
	public string Name { get; }

	/// <summary>
	/// Полное имя.
	/// </summary>
	public string FullName { get; }
}
