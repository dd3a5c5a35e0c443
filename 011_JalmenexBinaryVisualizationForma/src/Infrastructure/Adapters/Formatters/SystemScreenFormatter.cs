/*
 * Encodes a system screen as a screen object with no attributes whose children are its controls,
 * each encoded by the injected control formatter in ControlElements order. The type id is looked
 * up by the same name ScreenFormatter uses, and the instance id comes from the entities manager's
 * GetScreenId. Unlike ScreenFormatter, no Form object wraps the controls and their order is never
 * reversed.
 */
using System.Collections.Generic;
using System.Linq;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
	internal class SystemScreenFormatter : IObjectFormatter<IGraphicScreen>
	{
		private const string screenObjectName = "VisualEditorModel";
		private readonly IVisualizationTypesRepository _visualizationTypesRepository;
		private readonly ICommonVisualizationEntitiesManager _visualizationEntitiesManager;
		private readonly IObjectFormatter<IControl> _controlFormatter;

		public SystemScreenFormatter(IVisualizationTypesRepository visualizationTypesRepository,
			ICommonVisualizationEntitiesManager visualizationEntitiesManager,
			IObjectFormatter<IControl> controlFormatter)
		{
			_visualizationTypesRepository = visualizationTypesRepository;
			_visualizationEntitiesManager = visualizationEntitiesManager;
			_controlFormatter = controlFormatter;
		}

		public FormatObject MakeFormattedObject(IGraphicScreen screen)
		{
			var formatObjectTypeId = _visualizationTypesRepository.GetObjectTypeId(screenObjectName);
			var screenInstanceId = _visualizationEntitiesManager.GetScreenId(screen.Id);
			return new FormatObject(screen.ControlElements.Select(item => _controlFormatter.MakeFormattedObject(item))
					.ToList(),
				new List<FormatAttribute>(), formatObjectTypeId, screenInstanceId);
		}
	}
}
