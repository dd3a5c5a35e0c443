/*
 * Caches one drawing document per screen. Each document is created through the screen's
 * GetScreenDocument the first time it is requested and reused afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nevron.Diagram;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.Visualization
{
	/// <summary>
	/// Представляет class прокси для управления документами схем Экранов.
	/// </summary>
	internal sealed class ScreenDocumentsProxy
	{
		private readonly VisualizationAdapter _visualizationAdapter;
		private readonly Dictionary<ScreenDevice, NDrawingDocument> _screenDocuments;

		public ScreenDocumentsProxy(VisualizationAdapter visualizationAdapter)
		{
			_visualizationAdapter = visualizationAdapter;
			_screenDocuments = new Dictionary<ScreenDevice, NDrawingDocument>();
		}

		/// <summary>
		/// Получет документы всех дисплеев схем Экранов.
		/// </summary>
		internal IEnumerable<NDrawingDocument> GetScreenDocuments()
		{
			// The Select is lazy: documents are created and cached only as the caller enumerates
			// the result, in the order of the adapter's screen shapes.
			return _visualizationAdapter.GetScreenShapes().Select(item =>
			                                                      	{
																		NDrawingDocument screenDrawingDocument;
			                                                      		ScreenDevice screenDevice = item.ScreenProperty.Screen;
			                                                      		if (_screenDocuments.TryGetValue(screenDevice, out screenDrawingDocument))
			                                                      		{
			                                                      			return screenDrawingDocument;
			                                                      		}

																		screenDrawingDocument = screenDevice.GetScreenDocument(_visualizationAdapter);
																		// TryGetValue has just ruled out this key, so Add
																		// never meets a duplicate here.
																		_screenDocuments.Add(screenDevice, screenDrawingDocument);
			                                                      		return screenDrawingDocument;
			                                                      	});
		}

		/// <summary>
		/// Получает документ дисплея схему экрана.
		/// </summary>
		/// <param name="documentId">Уникальный идентификатор документа схему дисплея экрана, который необходимо получить.</param>
		internal NDrawingDocument GetScreenDocument(Guid documentId)
		{
			// Looks first among cached documents, matching the screen's ScreenDocumentId. A miss
			// yields the default pair, which the Equals check detects. In that case every screen's
			// document is fetched or built and matched by its UniqueId instead, and no match
			// returns null.
			var result = _screenDocuments.FirstOrDefault(item => item.Key.ScreenDocumentId == documentId);
			if (object.Equals(result, default(KeyValuePair<ScreenDevice, NDrawingDocument>)))
			{
				return GetScreenDocuments().FirstOrDefault(item => item.UniqueId == documentId);
			}

			return result.Value;
		}
	}
}
