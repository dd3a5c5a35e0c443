/*
 * Copies selected screens to the clipboard and pastes them into a loop group. Copy stores each
 * screen's device, its transitions and the variables they use under one custom clipboard format.
 * Paste first adds those variables to the host and builds an old-to-new variable id map. It then
 * gives each pasted device and its document fresh ids, recording the old-to-new document ids.
 * Last, it rebuilds the transitions against these maps and adds the screens with their transitions
 * to the target group.
 */
using Nevron.Diagram;
using Jalmenex.Visualization.ApplicationLayer;
using Jalmenex.Visualization.Domain;
using Jalmenex.Visualization.Factories;
using Jalmenex.Visualization.Infrastructure;
using Jalmenex.Visualization.Presenters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Jalmenex.Visualization.Entities;
using Jalmenex.General.Interfaces;
using IVariableDescriptor = Jalmenex.ProgrammableRelay.IVariableDescriptor;
using IHostContract = Jalmenex.ExternalInterfaces.IHostContract;

namespace Jalmenex.Visualization.Helper.ScreensCopyPaste
{
	internal sealed class ScreenCopyPasteService
		: IScreenCopyPasteService
	{
		private const string DataCopyFormat = "Jalmenex.Visualization.Screens";

		private readonly IHostContract _host;
		private readonly TransitionVariableReferenceFactory _transitionVariableReferenceFactory;


		public ScreenCopyPasteService(IHostContract host, TransitionVariableReferenceFactory transitionVariableReferenceFactory)
		{
			_host = host ?? throw new ArgumentNullException(nameof(host));
			_transitionVariableReferenceFactory = transitionVariableReferenceFactory ?? throw new ArgumentNullException(nameof(transitionVariableReferenceFactory));
		}

		public void Copy(IEnumerable<ITreeNodeDescription> selectedScreens)
		{
			var screenCopyDatas = new List<ScreenCopyData>();
			// Selected nodes that are not screens are ignored.
			foreach (var screen in selectedScreens.OfType<ScreenViewModel>())
			{
				var device = screen.ScreenDevice;
				var transitionsToScreen = screen.GetTransitionsFromScreen().ToArray();

				// Only conditions whose value is a variable descriptor add variables; Distinct
				// then drops any the screen already lists itself.
				var variablesInTransitions = transitionsToScreen.Select(tr => tr.Condition.Value).OfType<IVariableDescriptor>();
				var variables = screen.GetVariableDescriptors().Concat(variablesInTransitions).Distinct().ToArray();

				screenCopyDatas.Add(new ScreenCopyData(device, transitionsToScreen, variables));
			}

			Clipboard.SetData(DataCopyFormat, screenCopyDatas);
		}

		public void PasteToGroup(ITreeNodeDescription groupNode, IVisualizationTree visualizationTree)
		{
			// Pasting onto anything other than a loop node does nothing, including the null that
			// SelectGroupForPaste returns for mixed selections.
			if (!(groupNode is LoopViewModel loop))
				return;

			if (!(visualizationTree is VisualizationTree tree))
				throw new ArgumentException(nameof(visualizationTree));

			var rawCopiedData = Clipboard.GetData(DataCopyFormat) as IEnumerable<ScreenCopyData>;
			// If the clipboard holds no data in this format, the paste ends silently.
			if (rawCopiedData?.ToList() is not { } screenCopyDatas)
				return;

			var oldScreenIdToNew = new Dictionary<Guid, Guid>();
			var screenDevices = screenCopyDatas.Select(s => s.Device).ToList();
			// Variables are synced first, because device initialization and transition restoring
			// both read the resulting variable map.
			var oldVariableToNew = SyncVariablesInDocument(screenCopyDatas);

			RestoreScreenDevicesWithNewIdentity(tree, screenDevices, oldScreenIdToNew, oldVariableToNew);

			// Transitions are restored only after every copied device has its new ids.
			tree.AddScreens(loop,
				screenCopyDatas.Select(s => (s.Device,
					Transitions: RestoreTransitions(tree, s.Transitions, screenDevices, oldScreenIdToNew, oldVariableToNew))));
		}

		private static void RestoreScreenDevicesWithNewIdentity(VisualizationTree visualizationTree,
			IEnumerable<ScreenDevice> screenDevices,
			Dictionary<Guid, Guid> oldScreenIdToNew,
			Dictionary<Guid, Guid?> oldVariableToNew)
		{
			foreach (var screenDevice in screenDevices)
			{
				visualizationTree.ScreenDeviceFactory.InitializeDeviceAfterPaste(screenDevice, oldVariableToNew);

				// The old document id is recorded before it is overwritten. For example, document
				// A becoming B stores A→B. The device's own new id is not recorded.
				var newUid = Guid.NewGuid();
				oldScreenIdToNew[screenDevice.ScreenDocument.UniqueId] = newUid;
				screenDevice.ScreenDocument.UniqueId = newUid;

				screenDevice.UniqueId = Guid.NewGuid();
			}
		}

		private IEnumerable<TransitionToScreen> RestoreTransitions(VisualizationTree visualizationTree,
			IEnumerable<TransitionToScreen> transitions,
			ICollection<ScreenDevice> copiedScreenDevices,
			Dictionary<Guid, Guid> oldScreenIdToNew,
			Dictionary<Guid, Guid?> oldVariableToNew)
		{
			var t = new TransitionsUpdater(visualizationTree.ScreenDevices, visualizationTree.ScreenDeviceFactory, _host, _transitionVariableReferenceFactory);
			return t.SelectRestoredTransitions(transitions, copiedScreenDevices, oldScreenIdToNew, oldVariableToNew);
		}

		/// <summary>
		/// Each copied variable is added to the host and its old id maps to the id of the returned
		/// variable. If the host rejects it with ArgumentException, the user is warned and the id
		/// maps to null. A variable shared by several screens is added once per screen, and the
		/// last result wins.
		/// </summary>
		private Dictionary<Guid, Guid?> SyncVariablesInDocument(IEnumerable<ScreenCopyData> screens)
		{
			var dictionary = new Dictionary<Guid, Guid?>();
			foreach (var vd in screens.SelectMany(s => s.Variables))
			{
				try
				{
					var old = _host.AddVariable(vd);
					dictionary[vd.UniqueId] = old.UniqueId;
				}
				catch (ArgumentException exception)
				{
					_host.ShowWarningToUser(exception.Message);
					dictionary[vd.UniqueId] = null;
				}
			}

			return dictionary;
		}

		public void PasteTo(IVisualizationTree visualizationTree)
		{
			PasteToGroup(SelectGroupForPaste(visualizationTree.SelectedNodeDescriptions), visualizationTree);
		}

		public bool CanPaste()
		{
			try
			{
				// Any clipboard failure counts as nothing to paste.
				return Clipboard.GetData(DataCopyFormat) is IEnumerable<ScreenCopyData>;
			}
			catch (Exception)
			{
			}

			return false;
		}

		/// <summary>
		/// Returns a single selected loop node as itself. Otherwise it returns the common loop
		/// parent of the selected screens, or null when the screens span groups or there are none.
		/// </summary>
		public ITreeNodeDescription SelectGroupForPaste(IEnumerable<ITreeNodeDescription> selected)
		{
			var selectedNodeDescriptions = selected.ToList();
			if (selectedNodeDescriptions.Count == 1)
			{
				if (selectedNodeDescriptions.Single() is LoopViewModel singleSelectedGroup)
				{
					return singleSelectedGroup;
				}
			}

			var screens = selected.OfType<ScreenViewModel>().ToList();
			var firstGroup = screens.FirstOrDefault()?.Parent as LoopViewModel;
			var isAllScreensInOneGroup = screens.All(s => s.Parent.Equals(firstGroup));
			if (!isAllScreensInOneGroup)
				return null;

			return firstGroup;
		}
	}
}
