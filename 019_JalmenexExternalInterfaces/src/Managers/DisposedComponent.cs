namespace Managers {
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Контейнер обработчиков события освобождения компонентов
	/// в окнах редактирования конфигурации логических узлов.
	/// </summary>
	public static class DisposedComponent {
		/// <summary>
		/// Метод для добавления метода вызова в списке обработчиков
		/// события освобождения компонента.
		/// </summary>
		/// <param name="component">Компонент, за освобождением которого слежение.</param>
		/// <param name="method">Метод, который необходимо вызвать при освобождении ресурсов компонента.</param>
		public static void Register(IComponent component, MethodInvoker method) {
			// The handler is declared before it is assigned so the lambda can refer to itself and
			// unsubscribe; the callback then runs at most once, even if Disposed is raised again.
			EventHandler handler = null;
			handler = (a, b) => {
				component.Disposed -= handler;
				method();
			};

			component.Disposed += handler;
		}
	}
}
