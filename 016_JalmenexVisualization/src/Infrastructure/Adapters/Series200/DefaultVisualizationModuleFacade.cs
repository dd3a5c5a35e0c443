/*
 * Connects the visualization tree to editor input and to the build step. Tree loading and node
 * selection go to the tree itself, Ctrl+C and Ctrl+V in the tree view go through the copy-paste
 * service, and drag-and-drop checks ask the dragged node whether it can move to the spot under the
 * mouse. For a build, the screen shapes found under loop nodes are numbered in list order, and
 * each screen's elements and transitions become visual objects. A native call measures the size of
 * the visualization bytes and constant bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.Exceptions;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.VisualStructures;
using Jalmenex.Visualization.ApplicationLayer;
using Jalmenex.Visualization.Domain;
using Jalmenex.Visualization.Entities;
using Jalmenex.Visualization.Infrastructure.Details.Series200;
using Jalmenex.Visualization.Presenters;

namespace Jalmenex.Visualization.Infrastructure.Adapters.Series200 {
	internal sealed class DefaultVisualizationModuleFacade : BaseVisualizationModuleFacade {
		private readonly IVisualizationFacade _visualFacade;
		private readonly GetTreeNodesToCopyService _getTreeNodesToCopyService;

		public override IScreenCopyPasteService CopyPasteService { get; }

		public DefaultVisualizationModuleFacade(
			IVisualizationFacade visualFacade,
			IScreenCopyPasteService screenCopyPasteService,
			GetTreeNodesToCopyService getTreeNodesToCopyService)
		{
			// The host reached through this facade shows paste errors and supplies the device
			// description for builds, so it is required.
			_visualFacade = visualFacade ?? throw new ArgumentNullException(nameof(visualFacade));
			_getTreeNodesToCopyService = getTreeNodesToCopyService;
			CopyPasteService = screenCopyPasteService ?? throw new ArgumentNullException(nameof(screenCopyPasteService));
		}

		public override void LoadDefaultTree(IVisualizationTree tree)
		{
			// Only the concrete tree type can load its default content; any other implementation
			// gets InvalidOperationException.
			if (tree is not VisualizationTree visualizationTree) {
				throw new InvalidOperationException();
			}

			visualizationTree.LoadDefaultTree();
		}

		public override void SelectTreeNodes(IEnumerable<ITreeNodeDescription> treeNodes, IVisualizationTree visualizationTree)
		{
			// ToList builds a new list, so later changes to the caller's source sequence do not
			// alter the stored selection.
			visualizationTree.SelectedNodeDescriptions = treeNodes.ToList();
		}

		/// <summary>
		/// As an async void handler the caller cannot await it, so a paste may finish after the key
		/// event has returned.
		/// </summary>
		internal override async void HandleTreeViewKeyDown(IVisualizationTree visualizationTree, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.C) {
				// Copy takes the selection from the tree-copy service, not from the tree passed
				// in; an empty selection returns early and the copy-paste service is not called.
				var treeNodes = _getTreeNodesToCopyService.GetSelectedTreeNodes().ToList();
				if (!treeNodes.Any()) {
					return;
				}
				CopyPasteService.Copy(treeNodes);
			}
			else if (e.Control && e.KeyCode == Keys.V) {
				try {
					await CopyPasteService.PasteTo(visualizationTree);
				}
				catch (Exception exception) {
					// The error is shown to the user with details and then rethrown unchanged.
					_visualFacade.Host.ShowErrorMessageWithDetails(exception);
					throw;
				}
			}
		}

		internal override bool CanDropNodeToTree(IVisualizationTreeView treeView, NLightUIItemDragDropEventArgs args)
		{
			// Dragging while more than one node is selected is never accepted.
			if (treeView.GetSelectedTreeNodes().Count() > 1) {
				return false;
			}

			var sourceItem = (ITreeNodeDescription)args.Item.Tag;
			
			var targetNode = treeView.VisibleNodeFromY(args.MousePosition.Y);
			// No visible node at the mouse height rejects the drop.
			if (targetNode is null) {
				return false;
			}
			var targetItem = (ITreeNodeDescription)targetNode.Tag;

			// Copy is tested first, so an effect with both Copy and Move set is rejected.
			if ((args.Effect & NLightUIListViewDragDropEffect.Copy) != 0) {
				return false;
			}
			if ((args.Effect & NLightUIListViewDragDropEffect.Move) != 0) {
				// Move places the node as a sibling of the target, inside the target's parent at
				// the index computed from the mouse position.
				return sourceItem.CanMoveTo(targetItem.Parent, treeView.GetDropTargetIndex(targetNode, args.MousePosition));
			}

			// Link places the node inside the target after its existing children; for a target
			// with three children it asks CanMoveTo(target, 3). An effect with none of the three
			// flags rejects the drop.
			return (args.Effect & NLightUIListViewDragDropEffect.Link) != 0
			       && sourceItem.CanMoveTo(targetItem, targetItem.Children.Count);
		}

		public override int GetVisualizationAllocatedSize(ICollection<byte> visualizationData, ICollection<byte> constantData)
		{
			// The native routine gets flat arrays plus their element counts.
			return Jalmenex.ProgrammableRelay.Native.GetVisualizationSize(visualizationData.ToArray(), visualizationData.Count, constantData.ToArray(), constantData.Count);
		}

		public override IVisualObject AnalizeVisualization(IVisualizationTree tree, IBuilderFacade buildingFacade)
		{
			// Elements and transitions bind through this builder type; any other builder facade
			// throws InvalidOperationException.
			if (buildingFacade is not ISeries200BuilderFacade programmableBuildingFacade) {
				throw new InvalidOperationException();
			}

			List<VisualBaseProperty> visualProperties = new List<VisualBaseProperty>();

			var number = 0;
			// Screens come only from loop nodes, in the order the tree returns them, and this
			// order fixes the screen numbers.
			var screens = tree.TreeNodeDescriptions.GetAllTreeNodeDescriptions().OfType<LoopViewModel>().SelectMany<LoopViewModel, ScreenBaseShape>(item => item.GetScreenShapes()).ToList();
			// number++ hands out numbers in list order, so screens A, B, C get 0, 1, 2.
			// ToDictionary throws ArgumentException if two shapes share a screen document id.
			var screenIndexes = screens.Select<ScreenBaseShape, ScreenDevice>(item => item.ScreenProperty.Screen)
				.ToDictionary(screen => screen.ScreenDocument.UniqueId, screen => number++);

			var host = _visualFacade.Host;
			foreach (var baseShape in screens) {
				var screenProperty = (ScreenShapeProperty)baseShape.ScreenProperty;

				var screenDevice = screenProperty.Screen;
				var screenDocument = screenDevice.ScreenDocument;
				var visualScreenProperties = new List<VisualBaseProperty>();

				// Hovering elements are left out of the screen's visual objects.
				foreach (var element in screenDocument.GetControlElements().OfType<ControlElement>().Where(item => !item.IsHoveringElement)) {
					try {
						visualScreenProperties.AddRange(element.GetVisualObject(programmableBuildingFacade));
					}
					catch (InvalidReferenceException) {
						// The reference error is replaced by one carrying the element's path from
						// the screen device, so the message points at the failing element.
						throw new InvalidReferenceException(element.GetPathFromScreenDevice(screenDevice));
					}
				}

				// Transitions whose screen number is ScreenDevice.Empty are skipped; a target
				// screen missing from the dictionary resolves to -1.
				var transitions = screenProperty.Transitions.Where(transition => transition.NumberScreen.Value != ScreenDevice.Empty).Select(item =>
					new TransitionVisualObject(item.GetBindingToScreen(programmableBuildingFacade
							, screen => screenIndexes.TryGetValue(screen.ScreenDocument.UniqueId, out var i) ? i : -1), item.GetBindingToCondition(programmableBuildingFacade))).ToList();
				visualProperties.Add(new ScreenVisualObject(transitions, visualScreenProperties, screenDevice.ShouldHideEmptyRows, new ConstantProperty(1, 1, VariableType.Int)));
			}

			var deviceDescription = host.GetDeviceDescription();
			// Without a device description the display passed on is null.
			return new VisualizationStructure(visualProperties, deviceDescription?.DeviceFamily.Display, null);
		}
	}
}
