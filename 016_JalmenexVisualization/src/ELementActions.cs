using System;
using Nevron.Diagram;
using Nevron.GraphicsCore;
using Jalmenex.ExternalInterfaces;

namespace Jalmenex.Visualization
{
	/// <summary>
	/// Представляет класс реализующий операии над базовым типом элемента в визуальном расстановщике.
	/// </summary>
	internal sealed class ELementActions
	{
		private readonly HistoryManager _historyService;
		internal ELementActions(HistoryManager historyService)
		{
			if (historyService == null)
				throw new ArgumentNullException("historyService");
			_historyService = historyService;
		}

		/// <summary>
		/// Изменяет границы элемента.
		/// </summary>
		/// <param name="element">Элемент для которого изменятся границы.</param>
		/// <param name="newBounds">Новые границы элемента.</param>
		/// <param name="canRecord">Следует ли записать действие в историю операции.</param>
		/// <returns><b>True</b> если границы были успешно изменены, в противном случае или ошибка - <b>False</b>.</returns>
		internal bool ChangeBounds(NShape element, NRectangleF newBounds, bool canRecord = false)
		{
			// If history was recording, it is always resumed afterwards. With canRecord true it
			// was never paused, and Resume is still called. The method always returns true.
			bool wasRecorded = _historyService.Recorded;
			if (!canRecord)
			{
				if (wasRecorded)
				{
					_historyService.Pause();
				}
			}

			// With canRecord false this change is not recorded, because history was paused first.
			element.Bounds = newBounds;

			if (wasRecorded)
			{
				_historyService.Resume();
			}

			return true;
		}
	}
}
