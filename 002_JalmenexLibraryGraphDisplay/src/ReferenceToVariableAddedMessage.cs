using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay;

/// <summary>
/// Сообщение о добавлении ссылки на переменную.
/// </summary>
public sealed class ReferenceToVariableAddedMessage
{
	/// <summary>
	/// Переменная которая добавлена.
	/// </summary>
	public IVariable Variable { get; }

	/// <summary>
	/// Id свойства к которому добавляется ссылка.
	/// </summary>
	public Guid PropertyId { get; }

	/// <summary>
	/// Признак, что ссылка на переменную только для чтения.
	/// </summary>
	public bool IsReadOnly { get; }
	
	/// <summary>
	/// Путь к переменной.
	/// </summary>
	public String? PathToVariable { get; }

	/// <summary>
	/// Конструктор.
	/// </summary>
	public ReferenceToVariableAddedMessage(IVariable variable, Guid propertyId, bool isReadOnly, String? pathToVariable = null)
	{
		// Arguments are not checked for null; PathToVariable stays null when no path is passed.
		Variable = variable;
		PropertyId = propertyId;
		IsReadOnly = isReadOnly;
		PathToVariable = pathToVariable;
	}
}
