/*
 * Builds the manager-screens presenter for a view, handing every presenter it creates the same
 * editor proxy, shape factory and facade that were given to the constructor.
 */
using Jalmenex.ProgrammableRelay.Helper;
using Jalmenex.Visualization.Presenters;

namespace Jalmenex.Visualization.Factories
{
	/// <summary>
	/// Представляет class реализующий патерн проектирования фабрика, для представления различных типов Экранов.
	/// </summary>
	internal sealed class DiagramScreensPresenterFactory
	{
		private readonly EditorScreenViewBaseProxy _proxyEditor;
		private readonly ScreenShapeBaseFactory _factoryScreenShapeFactory;
		private readonly IVisualizationFacade _visualFacade;

		public DiagramScreensPresenterFactory(EditorScreenViewBaseProxy proxyEditor, ScreenShapeBaseFactory factoryScreenShapeFactory, IVisualizationFacade visualFacade)
		{
			_proxyEditor = proxyEditor;
			_factoryScreenShapeFactory = factoryScreenShapeFactory;
			_visualFacade = visualFacade;
		}

		/// <summary>
		/// Each call returns a new presenter; no view content is built here.
		/// </summary>
		internal DiagramScreensPresenter Create(ManagerScreensView view)
		{
			return new DiagramScreensPresenter(view, _proxyEditor, _factoryScreenShapeFactory, _visualFacade);
		}
	}
}
