/*
 * Builds the visualization tree model, either from serialized bytes or as a default tree. Both
 * ways wire in an event aggregator, an external command processor and the display descriptor. It
 * also gathers variable reference data for the controls on a screen and for variable-driven
 * transitions. It accepts a notification once those references are restored.
 */
using CommandProcessor;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;
using Jalmenex.LibraryGraphDisplay.Tree;
using System;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    public interface IVisualizationAdapter
    {
        VisualizationTreeModel CreateDeserializedVisualTree(
            IEventAggregator eventAggregator,
            ICommandProcessor externalProcessor,
            IDisplayDescriptor descriptor,
            byte[] data);

        VisualizationTreeModel CreateDefaultVisualTree(
            IEventAggregator eventAggregator,
            ICommandProcessor externalProcessor,
            IDisplayDescriptor descriptor);

        void NotifyVariableReferencesRestored(VariableReferencesData referencesData);

        VariableReferencesData InitializeControlsBindingInfo(IEnumerable<IControl> controls, Guid screenId);

        VariableReferencesData InitializeTransitionsInfo(IEnumerable<ITransitionByVariable> transitions);
    }
}
