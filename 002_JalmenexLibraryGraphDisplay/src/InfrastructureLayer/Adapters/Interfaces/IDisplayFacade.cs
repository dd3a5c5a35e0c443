/*
 * Groups the display library's entry points behind one internal interface. Callers use it to
 * create user and system screen models, build an editor view model over a screen model, estimate
 * device memory use, build a visualization through a compilation resources manager, and
 * initialize, dispose or reload resources. Six of its eight members take an IVisualizationRoot, so
 * callers pass in the root they are working on at each call.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Serialization;
using Jalmenex.LibraryGraphDisplay.Compilation;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Clipboard;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.Persistency;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Interfaces
{
    internal interface IDisplayFacade
    {
        /// <summary>
        /// screenElements is optional and defaults to null; the system screen method below has no
        /// way to pass elements in.
        /// </summary>
        IUserGraphicScreen CreateUserScreenEditorModel(string title, IVisualizationRoot visualizationRoot, IEnumerable<IControl>? screenElements = null);

        IGraphicScreen CreateSystemScreenEditorModel(string title, IVisualizationRoot visualizationRoot);

        IVisualEditorViewModel CreateScreenEditorViewModel(
            IGraphicScreen model,
            IDropAdapter dropAdapter,
            IHost host,
            IPersistencyModelSerializer serializer,
            IClipboardTool clipboardTool,
            IHostVariableManager hostVariableManager,
            IVisualizationRoot visualizationRoot);

        CalculateDeviceMemoryUsageResult CalculateDeviceMemoryUsage(IVisualizationRoot visualizationRoot);

        void BuildVisualization(ICompilationResourcesManager compilationResourcesManager, IVisualizationRoot visualizationRoot);

        void Initialize(IVisualizationRoot visualizationRoot);

        void DisposeResources();

        /// <summary>
        /// Reloading takes a path string, while DisposeResources takes no arguments.
        /// </summary>
        void ReloadResourcesFrom(string path);
    }
}
