using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Interfaces;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details;
using Jalmenex.LibraryGraphDisplay.Persistency;

namespace Jalmenex.LibraryGraphDisplay.Editors
{
    /// <summary>
    /// The editor of a screen node: the display facade builds the screen's editor view model the
    /// first time the editor is shown.
    /// </summary>
    internal sealed class Editor : IGraphicEditor
    {
        private readonly IGraphicScreen _model;
        private readonly IHost _host;
        private readonly IPersistencyModelSerializer _serializer;
        private readonly IHostVariableManager _hostVariableManager;
        private readonly IVisualizationRoot _visualizationRoot;
        private readonly IDisplayFacade _displayFacade;
        private IGraphicEditor _viewModel;

        public Editor(IGraphicScreen model, IHost host, IPersistencyModelSerializer serializer,
            IHostVariableManager hostVariableManager, IVisualizationRoot visualizationRoot, IDisplayFacade displayFacade)
        {
            // All six are required; a null fails here rather than when the view model is first
            // built.
            _model = model ?? throw new ArgumentNullException(nameof(model));
            _host = host ?? throw new ArgumentNullException(nameof(host));
            _serializer = serializer ?? throw new ArgumentNullException(nameof(serializer));
            _hostVariableManager = hostVariableManager ?? throw new ArgumentNullException(nameof(hostVariableManager));
            _visualizationRoot = visualizationRoot ?? throw new ArgumentNullException(nameof(visualizationRoot));
            _displayFacade = displayFacade ?? throw new ArgumentNullException(nameof(displayFacade));
        }

        /// <summary>
        /// Built on the first access to View, Scale or ResetPropertyPanel and then reused, with its
        /// own drop adapter and clipboard tool. The facade's result must implement IGraphicEditor,
        /// or the cast throws.
        /// </summary>
        private IGraphicEditor ViewModel => _viewModel ??= (IGraphicEditor)_displayFacade.CreateScreenEditorViewModel(_model,
            new CommandProcessorDropAdapter(_host), _host, _serializer, new ClipboardTool(), _hostVariableManager, _visualizationRoot);

        public object View => ViewModel.View;

        public double Scale
        {
            get => ViewModel.Scale;
            set => ViewModel.Scale = value;
        }

        public void ResetPropertyPanel() => ViewModel.ResetPropertyPanel();
    }
}
