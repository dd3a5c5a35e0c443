/*
 * Rebuilds a visualization tree from serialized bytes through the adapter, then restores its
 * variable references. After the adapter creates the tree, binding info is collected from each
 * user screen's interactive elements and from the transitions that implement
 * ITransitionByVariable. That info is merged into one VariableReferencesData and passed back to
 * the adapter before the tree is returned. The tree must exist before references can be gathered,
 * so this call order is fixed.
 */
using System.Linq;
using CommandProcessor;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Tree;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    public sealed class DeserializeVizualizationTreeService
    {
        public VisualizationTreeModel Deserialize(IVisualizationAdapter visualizationAdapter,
            IEventAggregator eventAggregator, ICommandProcessor externalProcessor, IDisplayDescriptor descriptor, byte[] data)
        {
            var vizualizationTreeModel = visualizationAdapter.CreateDeserializedVisualTree(eventAggregator, externalProcessor, descriptor, data);

            var referencesData = RestoreVariablesReferences(vizualizationTreeModel, visualizationAdapter);
            visualizationAdapter.NotifyVariableReferencesRestored(referencesData);

            return vizualizationTreeModel;
        }

        private static VariableReferencesData RestoreVariablesReferences(
            IVisualizationRoot visualizationTree,
            IVisualizationAdapter visualizationAdapter)
        {
            // Materialized once because the screens are walked twice, once for controls and once
            // for transitions.
            var screens = visualizationTree.UserScreens.ToArray();
            var controlsData = screens.Select(screen =>
                visualizationAdapter.InitializeControlsBindingInfo(screen.InteractiveElements, screen.Id)).ToArray();

            var transitionableScreens = screens.SelectMany(s => s.Transitions.OfType<ITransitionByVariable>());
            var actionsData = visualizationAdapter.InitializeTransitionsInfo(transitionableScreens);

            // All four arrays concatenate in the same order, with control data per screen first
            // and transition data last, so positions are comparable across them.
            var variableIds = controlsData.SelectMany(item => item.VariableUniqueIds)
                .Concat(actionsData.VariableUniqueIds)
                .ToArray();
            var targetIds = controlsData.SelectMany(item => item.TargetUniqueIds)
                .Concat(actionsData.TargetUniqueIds)
                .ToArray();
            var paths = controlsData.SelectMany(item => item.PathsToTargets)
                .Concat(actionsData.PathsToTargets)
                .ToArray();
            var readablesOnly = controlsData.SelectMany(item => item.IsReadOnly)
                .Concat(actionsData.IsReadOnly)
                .ToArray();

            return new VariableReferencesData(variableIds, targetIds, paths, readablesOnly);
        }
    }
}
