namespace Jalmenex.ExternalInterfaces.Interfaces;
/// <summary>
/// Выделяемый(выбираемый) элемент визуализации/ элемент
/// </summary>
public interface ISelectableElement
{
	/// <summary>
	/// Заголовок отображаемый на главном экране/вьюшке.
	/// </summary>
	string Title { get; }

	/// <summary>
	/// Свойства выделяемого элемента/свойства выделяемого элемента
	/// </summary>
	/// <returns></returns>
	object GetSelectableElementProperty();
}
