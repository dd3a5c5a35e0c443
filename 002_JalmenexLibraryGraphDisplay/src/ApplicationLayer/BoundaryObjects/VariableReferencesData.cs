using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects
{
	/// <summary>
	/// Данные, необходимые для инициализации отображения элементов управления
	/// и их переменных при восстановлении визуализации.
	/// </summary>
	public class VariableReferencesData
	{
		/// <summary>
		/// Уникальные идентификаторы объекта-переменной.
		/// </summary>
		/// <value>Уникальный идентификатор объекта-переменной.</value>
		public IReadOnlyList<Guid> VariableUniqueIds { get; }

		/// <summary>
		/// Уникальные идентификаторы объекта, на которые ссылаются переменные.
		/// Например, компонент модбас.
		/// </summary>
		/// <value>Уникальный идентификатор объекта, на который ссылается переменная.</value>
		public IReadOnlyList<Guid> TargetUniqueIds { get; }

		/// <summary>
		/// Пути к переменным (ссылки на переменные в строковом представлении).
		/// </summary>
		/// <value>Путь к объекту-переменной.</value>
		public IReadOnlyList<string> PathsToTargets { get; }

		/// <summary>
		/// Переменные для чтения (<c>true</c>) или для записи (<c>false</c>).
		/// </summary>
		/// <value>Статус доступа переменной.</value>
		public IReadOnlyList<bool> IsReadOnly { get; }

		/// <summary>
		/// Создает объект <see cref="VariableReferencesData"/>.
		/// </summary>
		/// <param name="variableUniqueIds">Уникальные идентификаторы объекта-переменной.</param>
		/// <param name="targetUniqueIds">Уникальные идентификаторы объекта, на который ссылается переменная.</param>
		/// <param name="pathsToTargets">Пути к переменным (ссылки на переменные в строковом представлении).</param>
		/// <param name="isReadOnly">Переменные для чтения (<c>true</c>) или для записи (<c>false</c>).</param>
		/// <exception cref="InvalidOperationException">Исключение бросается
		/// в случае неравенства размерам коллекций.</exception>
		public VariableReferencesData(IReadOnlyList<Guid> variableUniqueIds,
									  IReadOnlyList<Guid> targetUniqueIds,
									  IReadOnlyList<string> pathsToTargets,
									  IReadOnlyList<bool> isReadOnly)
		{
			// The four lists are parallel: index i in each describes the same variable, so all
			// lengths must match. Example: three ids, three targets, three paths and two flags
			// throw. Empty lists are accepted.
			if (variableUniqueIds.Count != targetUniqueIds.Count ||
				targetUniqueIds.Count != pathsToTargets.Count ||
				pathsToTargets.Count != isReadOnly.Count)
			{
				throw new InvalidOperationException();
			}

			// The lists are kept by reference, not copied. Changes the caller makes to the
			// underlying collections show up here.
			VariableUniqueIds = variableUniqueIds;
			TargetUniqueIds = targetUniqueIds;
			PathsToTargets = pathsToTargets;
			IsReadOnly = isReadOnly;
		}
	}
}
