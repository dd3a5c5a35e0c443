/*
 * Adapts an IVisualizationModule to the base facade and also serves as that module's editor host.
 * Analysis and the visualization tree are delegated to the module, with this object passed in as
 * the host for the tree. The editor methods map visualization views onto the host's document tabs.
 * A tab matches a view when the tab's client is an IEditorScreenView whose presenter content is
 * that same view. Editing in an added view marks the project modified until its editor is
 * disposed. The memory-size query is not supported and always throws.
 */
using Jalmenex.ExternalInterfaces;
using Jalmenex.General.Diagram.Presenters;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelayGeneral.Interfaces;
using Jalmenex.Visualization.Factories;
using Jalmenex.Visualization.Presenters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Jalmenex.Visualization.Helper
{
    /// <summary>
    /// Представляет фасад графического раскрывателя визуализации.
    /// </summary>
    public sealed class GraphicVisualizationModuleFacade : BaseVisualizationModuleFacade, IVisualizationEditorHost, ISelectVariableDescriptor
    {
        #region Private Fields

        private readonly IVisualizationModule _visualizationModule;
        private readonly IHostContract _host;
        private readonly ILibraryController _libraryController;
        private ILibraryFactory _componentLibraryFactory;

        #endregion //Private Fields

        #region Public Constructors

        /// <summary>
        /// Создает экземпляр класса GraphicVisualizationModuleFacade.
        /// </summary>
        /// <param name="visualizationModule">Раскрыватель визуализации.</param>
        public GraphicVisualizationModuleFacade(IVisualizationModule visualizationModule, IHostContract host,
            ILibraryController libraryController)
        {
            _host = host ?? throw new ArgumentNullException("host");
            _visualizationModule = visualizationModule ?? throw new ArgumentNullException("visualizationModule");
            _libraryController = libraryController ?? throw new ArgumentNullException("libraryController");
        }

        #endregion //Public Constructors
        #region Public Methods

        /// <summary>
        /// Возвращает требуемый объем памяти для визуализации.
        /// </summary>
        /// <param name="visualizationData">Синтезированный код визуализации.</param>
        /// <param name="constantData">Константные данные визуализации.</param>
        public override int GetVisualizationAllocatedSize(ICollection<byte> visualizationData, ICollection<byte> constantData)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Анализирует визуализацию.
        /// </summary>
        /// <param name="buildingFacade">Фасад сборщика файла проекта.?</param>
        /// <returns>Визуальный объект.</returns>
        public override IVisualObject AnalizeVisualization(IBuilderFacade buildingFacade)
        {
            // The module analyses first; the returned object calls the module's Build only later,
            // when BuildToMemory runs.
            _visualizationModule.AnalizeBeforeBuilding(buildingFacade);
            // If buildingFacade is not an IContainersVer2BuilderFacade, the cast yields null and
            // the GraphicVisualObject constructor throws ArgumentNullException.
            return new GraphicVisualObject(_visualizationModule, buildingFacade as IContainersVer2BuilderFacade);
        }

        /// <summary>
        /// Возвращает дерево описаний узлов визуализации.
        /// </summary>
        public override IVisualizationTree GetVisualizationTree()
        {
            // Passing this lets the tree reach the editor and variable-selection methods below.
            return _visualizationModule.GetVisualizationTree(this);
        }

        #endregion //Public Methods
        #region VisualizationEditorHot Implementations

        /// <summary>
        /// Возвращает список открытых редакторов экранов.
        /// </summary>
        public IEnumerable<IVisualizationItemView> GetOpenedEditors()
        {
            var items = _host.GetDocumentTabs();
            // Tabs whose client is not an IEditorScreenView are skipped, and so is presenter
            // content that is not an IVisualizationItemView.
            var screenViewes = items.Select(item => item.Client).OfType<IEditorScreenView>().Select(item => item.Presenter.GetContent());
            return screenViewes.OfType<IVisualizationItemView>();
        }
        /// <summary>
        /// Добавляет редактор в список открытых редакторов.
        /// </summary>
        public void AddEditor(IVisualizationItemView view)
        {
            // The handler is kept in a local so the exact same delegate instance can be
            // unsubscribed later; a new lambda would not remove it.
            EventHandler screenViewOnDocumentModifiedEventHandler = (sender, args) => _host.SetModifiedProject();
            var presenter = new ModuleScreenEditorPresenter(view, _host);
            var editor = new SimpleEditorScreenView(presenter){Dock = DockStyle.Fill};
            editor.Initialize();
            // The tab is titled with the view's document title.
            _host.AddContainer(editor, view.Document.Title);
            // Once the editor is disposed, changes in the view stop marking the project modified.
            editor.Disposed += (a, b) => view.DocumentModified -= screenViewOnDocumentModifiedEventHandler;
            view.DocumentModified += screenViewOnDocumentModifiedEventHandler;
        }
        /// <summary>
        /// Активирует редактор.
        /// </summary>
        public void ActivateEditor(IVisualizationItemView view)
        {
            // The match compares presenter content with view using ==, which is reference equality
            // for these interface types; the first matching tab wins.
            var tabItem = _host.GetDocumentTabs().Where(item => item.Client is IEditorScreenView editorScreenView
                && editorScreenView.Presenter.GetContent() == view).FirstOrDefault();
            // Asking to activate a view that has no open tab is an error rather than a no-op.
            if (tabItem == null)
                throw new InvalidOperationException();
            _host.ActivateContainer(tabItem);
        }
        /// <summary>
        /// Удаляет редактор из списка открытых редакторов.
        /// </summary>
        public void RemoveEditor(IVisualizationItemView view)
        {
            var tabItem = _host.GetDocumentTabs().Where(item => item.Client is IEditorScreenView editorScreenView
                && editorScreenView.Presenter.GetContent() == view).FirstOrDefault();
            // As in ActivateEditor, removing a view that is not open throws.
            if (tabItem == null)
                throw new InvalidOperationException();
            _host.RemoveContainer(tabItem);
        }

        #endregion //VisualizationEditorHot Implementations
        #region IVisualizationEditorHost Implementations

        /// <summary>
        /// Возвращает фабрику библиотеки компонентов.
        /// </summary>
        public ILibraryFactory GetComponentLibraryFactory()
        {
            // The factory is built on the first call from the library controller's browser and the
            // same instance is returned afterwards.
            return _componentLibraryFactory ?? (_componentLibraryFactory =
                new ModuleVisualLibraryFactory(_libraryController.LibraryBrowser));
        }

        /// <summary>
        /// Выбирает дескриптор переменной из выделенного дерева переменных проекта.
        /// </summary>
        /// <param name="variableTypes">Типы переменных проекта.</param>
        public IVariableDescriptor SelectVariableDescriptor(IEnumerable<VariableType> variableTypes,
            IVariableDescriptor current)
        {
            // The variable types and the current descriptor are passed to the host unchanged, and
            // its choice is returned as is.
            return _host.SelectVariableDescriptor(variableTypes, current);
        }

        #endregion //IVisualizationEditorHost Implementations
    }
}
