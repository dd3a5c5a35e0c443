using Jalmenex.ExternalInterfaces.Interfaces;

namespace Jalmenex.ExternalInterfaces
{
	/// <summary>
	/// Null object for selection: empty title and no property object, so callers need no null
	/// checks.
	/// </summary>
	public sealed class EmptySelectableElement : ISelectableElement
	{
		public static ISelectableElement Instance { get; } = new EmptySelectableElement();

		private EmptySelectableElement()
		{
		}

		public string Title => string.Empty;

		public object GetSelectableElementProperty() => null;
	}
}
