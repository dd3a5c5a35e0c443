/*
 * Tree node for one screen. It wraps a ScreenTreeNodeModel, uses opening the screen in the editor
 * as its default command, and builds a fresh editor view on each read of View. Text edits are
 * copied to the screen model's Title, and StartScreen compares or sets a shared start-screen id on
 * VisualEditorModel; both setters mark the project modified through the host. Property notices
 * from the tree model are re-raised on this node, so bindings follow edits made on the model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Controls;
using Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors;
using Jalmenex.LibraryGraphDisplay.Factories;
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.LibraryGraphDisplay.Models.Tree;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.TreeCommands;
using Jalmenex.ProgrammableRelayGeneral.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.ViewModels.Tree
{
    public class ScreenViewModel : BaseTreeNodeViewModel, IScreenOwner
    {
        private readonly ITreeNodeCommand _defaultCommand;

        private readonly ScreenTreeNodeModel _screenTreeNodeModel;
        private readonly IVariablesReferencesManager _manager;
        private readonly ILibraryComponentProvider _libraryComponentsProvider;
        private readonly IVisualizationEditorHost _host;

        public ScreenViewModel(BaseTreeNodeModel model,
            IVariablesReferencesManager manager,
            ILibraryComponentProvider libraryComponentsProvider,
            IVisualizationEditorHost host,
            IEnumerable<ICommandDescription> commands,
            BaseTreeNodeViewModel parent = null)
            : base(commands, parent)
        {
            // The model must be a ScreenTreeNodeModel, otherwise an ArgumentException with a
            // localized message is thrown, so the cast on the next line cannot fail.
            _treeModel = model as ScreenTreeNodeModel ?? throw new ArgumentException(Resources.WrongTreeNodeType);
            _screenTreeNodeModel = (ScreenTreeNodeModel)model;
            Image = Properties.Resources.union;

            _manager = manager ?? throw new ArgumentNullException(nameof(manager));
            // Unlike manager and host, the component provider is not checked for null.
            _libraryComponentsProvider = libraryComponentsProvider;
            _host = host ?? throw new ArgumentNullException(nameof(host));
            _defaultCommand = new OpenInEditorScreenCommand(host);
            // Forwards every model notice under the same property name.
            _treeModel.PropertyChanged += (sender, args) => RaisePropertyChanged(args.PropertyName);
        }

        public override ITreeNodeCommand GetDefaultCommand()
        {
            return _defaultCommand;
        }
        public override BaseTreeNodeViewModel GetInstanceForClone(BaseTreeNodeViewModel parent)
        {
            // Deep-copies the model and passes the same services and commands to the new node
            // under the given parent.
            return new ScreenViewModel(_treeModel.DeepClone(), _manager, _libraryComponentsProvider, _host, this._commands, 
                parent);
        }

        [Browsable(false)]
        public IVisualizationItemView View
        {
            // Each read builds a new view model and a new ScreenView over the same screen model;
            // nothing is cached.
            get
            {
                var nevronScreenModel = _screenTreeNodeModel.ScreenModel;
                var screenViewModel = EditorViewModelFactory.CreateViewModel(nevronScreenModel,
                    new NevronDropAdapter(), _host, _libraryComponentsProvider, _manager);

                var view = new ScreenView(nevronScreenModel, screenViewModel);
                return view;
            }
        }
        public override object Clone()
        {
            // Uses Clone rather than DeepClone on the model and passes no parent, so the copy
            // starts with a null parent.
            return new ScreenViewModel((BaseTreeNodeModel) _treeModel.Clone(), _manager, _libraryComponentsProvider, _host, _commands);
        }


        [Browsable(false)]
        public IScreenModel GetVisualEditorModel => _screenTreeNodeModel.ScreenModel;

        [LocalizableDisplayName("PgText")]
        public override string Text
        {
            get => _treeModel.Text;
            set
            {
                _treeModel.Text = value;
                // Title is taken from the model's Text after the write, so it matches whatever the
                // model stored.
                _screenTreeNodeModel.ScreenModel.Title = _treeModel.Text;
                _host.SetModifiedProject();
            }
        }

        [LocalizableDisplayName("PgStartScreen")]
        public bool StartScreen
        {
            get
            {
                return _screenTreeNodeModel.ScreenModel.UniqueId == VisualEditorModel.StartScreenGuid;
            }
            // Setting false leaves the start-screen id unchanged, but the project is still marked
            // modified.
            set
            {
                if (value)
                    VisualEditorModel.StartScreenGuid = _screenTreeNodeModel.ScreenModel.UniqueId;
                _host.SetModifiedProject();
            }
        }

        /// <summary>
        /// This is the tree model's Id, not the screen model's UniqueId that StartScreen compares.
        /// </summary>
        internal Guid Id => _screenTreeNodeModel.Id;
    }
}
