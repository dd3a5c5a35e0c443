/*
 * Defines the host contract as the union of the tree, variable, editor, project and simulation
 * host interfaces, plus calls to freeze and unfreeze event publishing.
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

    public interface IHostProject
    {
        /// <summary>
        /// affectsProgram defaults to true when the caller omits it.
        /// </summary>
        void NotifyOnVisualizationChanges(bool affectsProgram = true);
        
        void NotifyOnVisualizationError(string errorMessage);

        string DevicePackageLocation { get; }
    }
}
