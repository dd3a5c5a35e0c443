/*
 * Builds the collection object of type 22 holding one transitions group per screen. For each
 * screen it keeps only transitions of type ITransitionByVariable and skips screens left with none.
 * The remaining transitions are encoded through the group formatter, and the group's instance id
 * is recorded in the entities manager against that screen. An empty input, or one where no screen
 * has such transitions, yields a collection with no children.
 */
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
	internal class ScreensTransitionsGroupFormatter : IObjectFormatter<IEnumerable<IUserGraphicScreen>>
	{
		private const byte ScreenTransitionCollectionTypeId = 22;
		private readonly IIdGenerator _idGenerator;
		private readonly ICommonVisualizationEntitiesManager _manager;
		private readonly IObjectFormatter<IEnumerable<ITransitionByVariable>> _groupsFormatter;

		public ScreensTransitionsGroupFormatter(IIdGenerator idGenerator,
			ICommonVisualizationEntitiesManager manager,
			IObjectFormatter<IEnumerable<ITransitionByVariable>> groupsFormatte)
		{
			_idGenerator = idGenerator ?? throw new ArgumentNullException(nameof(idGenerator));
			_manager = manager ?? throw new ArgumentNullException(nameof(manager));
			_groupsFormatter = groupsFormatte ?? throw new ArgumentNullException(nameof(groupsFormatte));
		}

		public FormatObject MakeFormattedObject(IEnumerable<IUserGraphicScreen> valueToFormat)
		{
			var transitionFormatObjects = new List<FormatObject>();
			foreach (var screen in valueToFormat)
			{
				// ToList materializes the filter once, so the emptiness check and the group
				// formatter see the same items.
				var screenTransitions = screen.Transitions.OfType<ITransitionByVariable>().ToList();
				if (!screenTransitions.Any())
				{
					continue;
				}

				var screenTransitionsGroup = _groupsFormatter.MakeFormattedObject(screenTransitions);
				transitionFormatObjects.Add(screenTransitionsGroup);
				// Registration happens right after each group is built and is keyed by the screen
				// object itself, not by its Id.
				_manager.AddIdForScreensTransitions(screen, screenTransitionsGroup.InstanceId);
			}

			return new FormatObject(transitionFormatObjects, new List<FormatAttribute>(0),
				ScreenTransitionCollectionTypeId, _idGenerator.GetNextId());
		}
	}
}
