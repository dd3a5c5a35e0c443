namespace Jalmenex.LibraryGraphDisplay;

/// <summary>
/// Сообщение об изменении описания элемента иерархии дерева экранов.
/// </summary>
public sealed class TreeNodeDescriptionChangedMessage
{
	/// <summary>
	/// Конструктор.
	/// </summary>
	public TreeNodeDescriptionChangedMessage(Guid id, string description)
	{
		Id = id;
		// A null description becomes an empty string, so receivers never see null.
		Description = description ?? string.Empty;
	}

	/// <summary>
	/// Id элемента.
	/// </summary>
	public Guid Id { get; }

	/// <summary>
	/// Описание.
	/// </summary>
	public string Description { get; }
}
