/*
 * Rebuilds pasted transitions so that each one points at a screen that exists after the paste. The
 * project's screens are indexed by document id when the updater is built. Each copied transition
 * is re-initialized with the variable map and kept only if its target screen was pasted with it or
 * already exists in the project.
 */
using Jalmenex.Visualization.Factories;
using System;
using System.Collections.Generic;
using System.Linq;
using IHostContract = Jalmenex.ExternalInterfaces.IHostContract;

namespace Jalmenex.Visualization.Helper.ScreensCopyPaste
{
	internal class TransitionsUpdater
	{
		private readonly Dictionary<Guid, ScreenDevice> _projectScreens;
		private readonly ScreenDeviceFactory _factory;
		private readonly IHostContract _host;
		private readonly TransitionVariableReferenceFactory _transitionVariableReferenceFactory;

		public TransitionsUpdater(IEnumerable<ScreenDevice> projectScreens, ScreenDeviceFactory factory, IHostContract host,
			TransitionVariableReferenceFactory transitionVariableReferenceFactory)
		{
			if (projectScreens == null)
				throw new ArgumentNullException(nameof(projectScreens));

			// ToDictionary throws if two project screens share a document id.
			_projectScreens = projectScreens.ToDictionary(s => s.ScreenDocumentId, s => s);
			_factory = factory ?? throw new ArgumentNullException(nameof(factory));
			_host = host ?? throw new ArgumentNullException(nameof(host));
			_transitionVariableReferenceFactory = transitionVariableReferenceFactory ?? throw new ArgumentNullException(nameof(transitionVariableReferenceFactory));
		}

		public IEnumerable<TransitionToScreen> SelectRestoredTransitions(IEnumerable<TransitionToScreen> copiedTransitions,
			IEnumerable<ScreenDevice> copiedScreens,
			Dictionary<Guid, Guid> oldScreensToNew,
			Dictionary<Guid, Guid?> oldVariableToNew)
		{
			var result = new List<TransitionToScreen>();
			foreach (var tr in copiedTransitions)
			{
				tr.InitializeAfterPaste(_host, oldVariableToNew);

				// The cast throws if a transition's target is not a ScreenDevice.
				var sc = (ScreenDevice) tr.NumberScreen.Value;
				if (sc.ScreenDocument == null)
				{
					// A target screen without a document is initialized with the variable map
					// before it is looked up.
					_factory.InitializeDeviceAfterPaste(sc, oldVariableToNew);
				}

				//если экран был копирован, то фильтруем на нужные экраны переключения.
				if (copiedScreens.Contains(sc))
				{
					result.Add(tr);
				}
                else if (_projectScreens.ContainsKey(sc.ScreenDocumentId)) //если экран в проекте устанавливаем ссылку на него
				{
					// The transition is repointed to the project's own device instance rather than
					// the copied one. A transition whose target is neither pasted nor in the
					// project is dropped.
					tr.NumberScreen.Value = _projectScreens[sc.ScreenDocumentId];
					result.Add(tr);
				}
			}

			return result;
		}
	}
}
