namespace Jalmenex.ExternalInterfaces.Interfaces;

/// <summary>
/// Свойство элемента визуализации.
/// </summary>
public interface IElementProperty
{
	/// <summary>
	/// Значение свойства.
	/// </summary>
	object Value
	{
		get;
		set;
	}
	/// <summary>
	/// Имя свойства.
	/// </summary>
	string Name
    {
		get;
	}

}
