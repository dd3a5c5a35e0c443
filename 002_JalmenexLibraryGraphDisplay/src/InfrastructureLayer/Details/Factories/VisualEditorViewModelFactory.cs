/*
 * Builds the editor view model that matches the concrete type of the screen model passed in. User
 * screens (VisualEditorModel) get a clipboard facade and the paste service, loading-image screens
 * get a smaller set of collaborators, and any other model type raises NotSupportedException. The
 * injected dependencies are shared by every view model this factory creates. A fresh
 * LoadImageFromFileService is built per call, using the dialog service of that call and the image
 * selection service suited to the screen type.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Clipboard;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Interfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.Persistency;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Factories
{
    /// <summary>
    /// Fabrica de viewmodels de editores de pantallas
    /// </summary>
    class VisualEditorViewModelFactory : IEditorViewModelFactory
    {

        private readonly Adapters.IViewModelFactory _viewModelFactory;
        private readonly IPasteControlOnScreenService _pasteControlOnScreenService;
        private readonly IGraphicControlsClipboardSerializer _graphicControlsClipboardSerializer;
        private readonly IGraphicControlsLegacyClipboardCompatibilitySerializer _legacyClipboardCompatibilitySerializer;
        private readonly IImageRepository _imageRepository;
        private readonly IBitmapFactory _bitmapFactory;
        /// <summary>
        /// Used only for user screen view models, while the next field serves loading-image
        /// screens, so each screen type opens images through its own selection rules.
        /// </summary>
        private readonly IImageSelectionService _screenEditorImageSelectionService;
        private readonly IImageSelectionService _loadingScreenImageSelectionService;
        private readonly ICheckFilePathService _checkImageFilePathService;

        /// <summary>
        /// Each dependency is checked for null at once, so a missing one fails here with
        /// ArgumentNullException naming it rather than later when a view model is built.
        /// </summary>
        public VisualEditorViewModelFactory(Adapters.IViewModelFactory viewModelFactory, IPasteControlOnScreenService pasteControlOnScreenService, IGraphicControlsClipboardSerializer graphicControlsClipboardSerializer, IGraphicControlsLegacyClipboardCompatibilitySerializer legacyClipboardCompatibilitySerializer, IImageRepository imageRepository, IBitmapFactory bitmapFactory, IImageSelectionService screenEditorImageSelectionService, IImageSelectionService loadingScreenImageSelectionService, ICheckFilePathService checkImageFilePathService)
        {
            _viewModelFactory = viewModelFactory ?? throw new ArgumentNullException(nameof(viewModelFactory));
            _pasteControlOnScreenService = pasteControlOnScreenService ?? throw new ArgumentNullException(nameof(pasteControlOnScreenService));
            _graphicControlsClipboardSerializer = graphicControlsClipboardSerializer ?? throw new ArgumentNullException(nameof(graphicControlsClipboardSerializer));
            _legacyClipboardCompatibilitySerializer = legacyClipboardCompatibilitySerializer ?? throw new ArgumentNullException(nameof(legacyClipboardCompatibilitySerializer));
            _imageRepository = imageRepository ?? throw new ArgumentNullException(nameof(imageRepository));
            _bitmapFactory = bitmapFactory ?? throw new ArgumentNullException(nameof(bitmapFactory));
            _screenEditorImageSelectionService = screenEditorImageSelectionService ?? throw new ArgumentNullException(nameof(screenEditorImageSelectionService));
            _loadingScreenImageSelectionService = loadingScreenImageSelectionService ?? throw new ArgumentNullException(nameof(loadingScreenImageSelectionService));
            _checkImageFilePathService = checkImageFilePathService ?? throw new ArgumentNullException(nameof(checkImageFilePathService));
        }

        public IVisualEditorViewModel CreateViewModel(IGraphicScreen model, IDropAdapter dropAdapter, IHost host, IHostProject hostProject, IPersistencyModelSerializer serializer, IClipboardTool clipboardTool, IReadOnlyThemeManager themeManager, IVariableSelector variableSelector, ITransitionsRepository transitionsRepository, IHostVariableManager hostVariableManager, IDialogMessageService dialogMessageService, IVisualizationRoot visualizationRoot)
        {
            if (model is VisualEditorModel screenModel)
            {
                // The clipboard facade is built per view model from the serializer and clipboard
                // tool supplied with this call.
                IGraphicControlsClipboardFacade clipboardFacade = CreateClipboardFacade(serializer, clipboardTool);
                return new UserScreenEditorViewModel(screenModel, dropAdapter, host, hostProject, clipboardFacade, themeManager, variableSelector, transitionsRepository, hostVariableManager, dialogMessageService, visualizationRoot, _viewModelFactory, _imageRepository, _pasteControlOnScreenService, new LoadImageFromFileService(_bitmapFactory, _screenEditorImageSelectionService, dialogMessageService, _checkImageFilePathService, _imageRepository));
            }
            if (model is LoadingImageScreenEditorModel loadingModel)
            {
                // Loading-image screens receive no drop adapter, clipboard facade, variable
                // selector, transitions repository or paste service. The dialog service reaches
                // them only through the image loader.
                return new LoadingImageScreenEditorViewModel(loadingModel, host, hostProject, themeManager, _viewModelFactory, visualizationRoot, hostVariableManager, new LoadImageFromFileService(_bitmapFactory, _loadingScreenImageSelectionService, dialogMessageService, _checkImageFilePathService, _imageRepository));
            }
            // Reached for any other model type, including a null model, since neither type pattern
            // matches null.
            throw new NotSupportedException();
        }

        private IGraphicControlsClipboardFacade CreateClipboardFacade(IPersistencyModelSerializer serializer, IClipboardTool clipboardTool)
        {

            // Readers are listed with the V2 reader ahead of the legacy one. Only the legacy
            // reader uses the persistency serializer, while the V2 reader uses the graphic
            // controls clipboard serializer.
            return new GraphicControlsClipboardFacade(new IGraphicControlsClipboardReader[]
                {
                    new GraphicControlsClipboardReaderV2(clipboardTool, _graphicControlsClipboardSerializer),
                    new LegacyGraphicControlsClipboardReader(clipboardTool, serializer),
                }, 
                _graphicControlsClipboardSerializer,
                _legacyClipboardCompatibilitySerializer,
                clipboardTool
                );
            
        }
    }
}
