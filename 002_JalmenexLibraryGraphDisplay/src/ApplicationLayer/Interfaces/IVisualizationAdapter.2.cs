/*
 * Contract for building visualization tree models and gathering variable-reference data. A tree is
 * created either from serialized bytes or as a default, in both cases with an event aggregator, an
 * external command processor and a display descriptor. Reference data is collected either from the
 * controls of one screen or from transitions by variable. The restore notification takes that same
 * data type.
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
        VisualizationTreeModel CreateDeserializedVisualTree(IEventAggregator eventAggregator,
                                                            ICommandProcessor externalProcessor,
                                                            IDisplayDescriptor descriptor,
                                                            byte[] data);

        VisualizationTreeModel CreateDefaultVisualTree(IEventAggregator eventAggregator,
                                                       ICommandProcessor externalProcessor,
                                                       IDisplayDescriptor descriptor);

        void NotifyVariableReferencesRestored(VariableReferencesData referencesData);

        VariableReferencesData InitializeControlsBindingInfo(IEnumerable<IControl> controls, Guid screenId);

        VariableReferencesData InitializeTransitionsInfo(IEnumerable<ITransitionByVariable> transitions);
    }
}
