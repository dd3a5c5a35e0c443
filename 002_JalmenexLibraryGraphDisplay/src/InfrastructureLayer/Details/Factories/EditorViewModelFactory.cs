/*
 * Turns a graphic screen model into the matching editor view model by testing its runtime type.
 * Collaborators that vary per call, such as the host, serializer and clipboard tool, arrive as
 * arguments, while the services held since construction are added on top. A VisualEditorModel
 * yields a VisualEditorViewModel that gets all five held services. A SlotEditorModel yields a
 * SlotEditorViewModel that gets only the file dialog and bitmap services. Any other model is
 * rejected with an exception.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Editors.Slot;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.GraphicStyles;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Clipboard;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Interfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.Persistency;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Factories
{
    internal class EditorViewModelFactory : IEditorViewModelFactory
    {
        /// <summary>
        /// The constructor stores these references as given, with no null checks, and they are
        /// shared by every view model this instance creates.
        /// </summary>
        private readonly IViewModelFactory _viewModelFactory;
        private readonly IShowFileDialogService _showFileDialogService;
        private readonly IImageRepository _imageRepository;
        private readonly IBitmapFactory _bitmapFactory;
        private readonly IPasteControlOnScreenService _pasteControlOnScreenService;

        public EditorViewModelFactory(
            IViewModelFactory viewModelFactory,
            IShowFileDialogService showFileDialogService,
            IImageRepository imageRepository,
            IBitmapFactory bitmapFactory,
            IPasteControlOnScreenService pasteControlOnScreenService)
        {
            _viewModelFactory = viewModelFactory;
            _showFileDialogService = showFileDialogService;
            _imageRepository = imageRepository;
            _bitmapFactory = bitmapFactory;
            _pasteControlOnScreenService = pasteControlOnScreenService;
        }

        /// <summary>
        /// The theme manager passed here reaches only the visual editor; the slot branch does not
        /// use it.
        /// </summary>
        public IVisualEditorViewModel CreateViewModel(
            IGraphicScreen model,
            IDropAdapter dropAdapter,
            IHost host,
            IHostProject hostProject,
            IPersistencyModelSerializer serializer,
            IClipboardTool clipboardTool,
            IReadOnlyThemeManager themeManager,
            IVariableSelector variableSelector,
            ITransitionsRepository transitionsRepository,
            IHostVariableManager hostVariableManager,
            IDialogMessageService dialogMessageService,
            IVisualizationRoot visualizationRoot)
        {
            // Each as cast yields null on a type mismatch, and both yield null for a null model,
            // so only one branch below can match. A null model falls through to the exception.
            var visualEditorModel = model as VisualEditorModel;
            var slotEditorModel = model as SlotEditorModel;

            IVisualEditorViewModel result;
            // The visual editor check runs before the slot check, so it takes precedence if both
            // casts succeed.
            if (visualEditorModel != null)
            {
                result = new VisualEditorViewModel(
                    visualEditorModel, 
                    dropAdapter, 
                    host, 
                    hostProject, 
                    serializer, 
                    clipboardTool,
                    themeManager,
                    variableSelector,
                    transitionsRepository, 
                    hostVariableManager, 
                    dialogMessageService, 
                    visualizationRoot, 
                    _viewModelFactory,
                    _showFileDialogService, 
                    _imageRepository, 
                    _bitmapFactory,
                    _pasteControlOnScreenService);
            }
            else if (slotEditorModel != null)
            {
                // This constructor takes dialogMessageService as its last argument, unlike the
                // visual editor's order. Changing the argument order must follow this signature.
                result = new SlotEditorViewModel(
                    slotEditorModel, 
                    dropAdapter,
                    host, 
                    hostProject,
                    serializer,
                    clipboardTool,
                    variableSelector,
                    transitionsRepository,
                    hostVariableManager,
                    visualizationRoot,
                    _showFileDialogService, 
                    _bitmapFactory,
                    dialogMessageService);
            }
            else
            {
                // Reached for any model type other than the two handled, including a null model.
                throw new System.ArgumentException("Model is not supported");
            }

            return result;
        }
    }
}
