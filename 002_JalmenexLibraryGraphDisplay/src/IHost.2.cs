/*
 * Aggregate host contract that combines the tree, variable, editor, project and simulation host
 * interfaces and adds a pair of calls to freeze and unfreeze event publishing.
 */
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.Simulation;
using Jalmenex.LibraryGraphDisplay.Tree;

namespace Jalmenex.LibraryGraphDisplay
{
    public interface IHost : IHostTreeManager, IHostVariableManager, IEditorHost, IHostProject, IHostSimulation
    {
        void FreezeEventPublishing();

        void UnfreezeEventPublishing();
    }
}
