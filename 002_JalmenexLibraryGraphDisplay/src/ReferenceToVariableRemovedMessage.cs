namespace Jalmenex.LibraryGraphDisplay;

/// <summary>
/// Сообщение об удалении ссылки на переменную.
/// </summary>
public sealed class ReferenceToVariableRemovedMessage
{
	/// <summary>
	/// Уникальный id переменной.
	/// </summary>
	public Guid VariableUniqueId { get; }

	/// <summary>
	/// Уникальный id свойства.
	/// </summary>
	public Guid PropertyUniqueId { get; }

	/// <summary>
	/// Конструктор.
	/// </summary>
	public ReferenceToVariableRemovedMessage(Guid variableUniqueId, Guid propertyUniqueId)
	{
		// This holds the same pair of identifiers as the host event that removes a reference: a
		// variable and the property that pointed to it.
		VariableUniqueId = variableUniqueId;
		PropertyUniqueId = propertyUniqueId;
	}
}
