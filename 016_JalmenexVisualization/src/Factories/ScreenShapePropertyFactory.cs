/*
 * Creates, for a shape on a screen device, a ScreenShapeProperty bound to the visualization facade
 * given at construction.
 */
using Nevron.Diagram;

namespace Jalmenex.Visualization.Factories
{
	internal class ScreenShapePropertyFactory : IScreenPropertyFactory
	{
		private readonly IVisualizationFacade _visualFacade;

		public ScreenShapePropertyFactory(IVisualizationFacade visualFacade)
		{
			// The facade is stored without a null check.
			_visualFacade = visualFacade;
		}

		public ScreenBaseProperty Create(ScreenDevice screenDevice, NShape owner)
		{
			return new ScreenShapeProperty(screenDevice, _visualFacade, owner);
		}
	}
}
