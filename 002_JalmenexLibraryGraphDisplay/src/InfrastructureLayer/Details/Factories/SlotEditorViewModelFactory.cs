/*
 * Builds the slot editor view model for a graphic screen and accepts only screens that are
 * SlotEditorModel instances. The method follows a general editor factory interface, so it receives
 * the full set of editor services and forwards the ones the slot editor constructor takes.
 */
using System;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Editors.Slot;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Clipboard;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Interfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.Persistency;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Factories
{
    /// <summary>
    /// Фабрика, обеспечивающая создание экземпляра SlotEditorViewModel, в зависимости от модели <see cref="SlotEditorModel"/>.
    /// </summary>
    internal class SlotEditorViewModelFactory : IEditorViewModelFactory
    {
        /// <summary>
        /// Создает SlotEditorViewModel, в зависимости от модели <see cref="SlotEditorModel"/>.
        /// </summary>
        public IVisualEditorViewModel CreateViewModel(IGraphicScreen model, IDropAdapter dropAdapter, IHost host,
            IHostProject hostProject, IPersistencyModelSerializer serializer, IClipboardTool clipboardTool,
            IReadOnlyThemeManager themeManager, IVariableSelector variableSelector,
            ITransitionsRepository transitionsRepository, IHostVariableManager hostVariableManager,
            IDialogMessageService dialogMessageService, IVisualizationRoot visualizationRoot)
        {
            // The type pattern also rejects null, so a null model or any other screen type throws
            // ArgumentException before the constructor is reached. In this constructor call
            // visualizationRoot comes before dialogMessageService, the reverse of their order in
            // this method's parameter list. Keep that in mind when editing the call.
            return model is SlotEditorModel editorModel
                ? new SlotEditorViewModel(editorModel, dropAdapter, host, hostProject, serializer,
                    clipboardTool, variableSelector, transitionsRepository, hostVariableManager, visualizationRoot, dialogMessageService)
                : throw new ArgumentException("Model is not supported");
        }
    }
}
