/*
 * Runs the screen-manager tree: a root node whose context menu adds screens, and one child node
 * per ScreenDevice whose menu edits or deletes it. Three commands are built once in the
 * constructor and shared by both menus, which are created lazily. The commands' click handlers
 * keep the sorted screens dictionary, the tree and the host in step. Adding picks the lowest free
 * key, editing builds an editor container on first use and hands it to the host, and deleting
 * tells the host to drop the container before the node is removed and disposed. Initialize or
 * SetRootScreens must run before an add, since new nodes go under rootScreens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

using Nevron.UI.WinForm.Controls;

using Jalmenex.ExternalInterfaces;
using Jalmenex.Visualization.Managers;
using Jalmenex.Visualization.Presenters;
using Jalmenex.Visualization.Properties;

namespace Jalmenex.Visualization
{
    public sealed class ManagerScreensPresenter : BaseScreensPresenter<IManagerScreensView>,
                                                  IManagerScreensPresenter, IDisposable
    {
        private const string AddScreenKey = "AddScreen";
        private const string DeleteScreenKey = "DeleteScreen";
        private const string EditScreenKey = "EditScreen";
        /// <summary>
        /// Keyed by the three key constants and filled in the constructor; both menu getters and
        /// PerformEditScreen index into it directly.
        /// </summary>
        private Dictionary<string, NCommand> contextCommands;
        private NContextMenu rootScreensContextMenu;
        private NContextMenu screenContextMenu;
        /// <summary>
        /// Parent of every added screen node; null until Initialize or SetRootScreens sets it.
        /// </summary>
        private NTreeNode rootScreens;
        private bool disposed;

        public Control Control
        {
            get { return View as Control; }
        }

        /// <summary>
        /// Built on first access and then reused, so every screen node shares one menu instance and
        /// the same edit and delete commands.
        /// </summary>
        public NContextMenu ScreenContextMenu
        {
            get
            {
                if (screenContextMenu == null)
                {
                    screenContextMenu = new NContextMenu();
                    screenContextMenu.Commands.Add(contextCommands[EditScreenKey]);
                    screenContextMenu.Commands.Add(contextCommands[DeleteScreenKey]);
                }
                return screenContextMenu;
            }
        }

        public NContextMenu RootScreensContextMenu
        {
            get
            {
                if (rootScreensContextMenu == null)
                {
                    rootScreensContextMenu = new NContextMenu();
                    rootScreensContextMenu.Commands.Add(contextCommands[AddScreenKey]);
                }
                return rootScreensContextMenu;
            }
        }

        /// <summary>
        /// Maps a slot key to its screen; the ascending key order lets AddNewScreen find the first
        /// gap in one pass.
        /// </summary>
        private SortedDictionary<int, ScreenDevice> screens = new SortedDictionary<int, ScreenDevice>();
        private EventManager eventManager = new EventManager();

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public ManagerScreensPresenter(IManagerScreensView view, IHostContract host)
            : base(view, host)
        {
            contextCommands = InitializeContextCommands();

            View.TreeScreenManager.ItemBackgroundMode = ItemBackgroundMode.Reverse;
        }

        /// <summary>
        /// Only the first selected node counts; a selected node that is not a ScreenTreeNode, such
        /// as the root, reports null to the host.
        /// </summary>
        internal void SelectScreen()
        {
            if (View.TreeScreenManager.SelectedNodes.Length <= 0)
                return;

            ScreenTreeNode node = View.TreeScreenManager.SelectedNodes[0] as ScreenTreeNode;

            Host.OnItemSelected(node != null ? node.Screen : null);
        }

        internal void PerformEditScreen()
        {
            contextCommands[EditScreenKey].PerformClick();
        }

        /// <summary>
        /// Earlier nodes in the tree are left in place; SetRootScreens is the path that clears
        /// them.
        /// </summary>
        internal void Initialize()
        {
            rootScreens = new NTreeNode();
            rootScreens.TextProcessMode = ItemTextProcessMode.Markup;
            rootScreens.Text = "<font size='10' face='Trebuchet MS' color='Navy'><b>Экраны</b></font>";
            rootScreens.ContextMenu = RootScreensContextMenu;
            View.TreeScreenManager.Nodes.Add(rootScreens);
        }

        private Dictionary<string, NCommand> InitializeContextCommands()
        {
            Dictionary<string, NCommand> commands = new Dictionary<string, NCommand>();

            NCommand command = new NCommand();
            command.Properties.Text = "Добавить экран";
            command.Properties.ImageInfo.Image = Resources.Doc_Add;
            command.Click += new CommandEventHandler(commandAddScreen_Click);
            commands[AddScreenKey] = command;

            command = new NCommand();
            command.Properties.Text = "Удалить экран";
            command.Properties.ImageInfo.Image = Resources.Doc_Del;
            command.Properties.BeginGroup = true;
            command.Click += new CommandEventHandler(commandDeleteScreen_Click);
            commands[DeleteScreenKey] = command;

            command = new NCommand();
            command.Properties.Text = "Редактировать экран";
            command.Properties.ImageInfo.Image = Resources.Doc_Edit;
            command.Click += new CommandEventHandler(commandEditScreen_Click);
            commands[EditScreenKey] = command;

            return commands;
        }

        private void commandAddScreen_Click(object sender, CommandEventArgs e)
        {
            ScreenTreeNode node = new ScreenTreeNode(AddNewScreen(screens));

            // The handler starts as null so the lambda can refer to itself. When the node is
            // disposed, the handler removes itself and the name-change subscription, so a deleted
            // node's screen no longer calls back into this presenter.
            EventHandler handler = null;
            handler = (x, s) => {
                node.Disposed -= handler;
                node.Screen.NameScreenChanged -= Screen_NameScreenChanged;
            };
            node.Disposed += handler;

            node.Screen.NameScreenChanged += Screen_NameScreenChanged;
            node.ContextMenu = ScreenContextMenu;

            rootScreens.Nodes.Add(node);
            node.Selected = true;
        }

        /// <summary>
        /// Passes the container cast to Control, which is null when the screen has no container or
        /// it is not a Control.
        /// </summary>
        private void Screen_NameScreenChanged(object sender, EventArgs e)
        {
            ScreenDevice screen = sender as ScreenDevice;

            if (screen != null)
            {
                Host.OnNameScreenChanged(screen.Name, screen.Container as Control);
            }
        }

        /// <summary>
        /// Every selected screen node is handled and other nodes are skipped. The host is asked to
        /// add each screen's container even when that container already existed.
        /// </summary>
        private void commandEditScreen_Click(object sender, CommandEventArgs e)
        {
            if (View.TreeScreenManager.SelectedNodes.Length <= 0)
                return;

            foreach (NTreeNode item in View.TreeScreenManager.SelectedNodes)
            {
                ScreenTreeNode screenNode = item as ScreenTreeNode;

                if (screenNode != null)
                {
                    ScreenDevice screen = screenNode.Screen;

                    if (screenNode.Screen != null)
                    {
                        if (screen.Container == null)
                        {
                            SimpleEditorScreenView container = new SimpleEditorScreenView(screen, Host);
                            container.Dock = DockStyle.Fill;

                            // When the editor is disposed, the screen's Container is reset to
                            // null, so the next edit builds a new editor.
                            DisposedComponent.Register(container, () => screen.Container = null);
                            screen.Container = container;
                        }

                        Host.OnAddingContainer(screen.Container as Control, this);
                    }
                }
            }
        }

        /// <summary>
        /// The host drops the container before the node is detached and disposed. Disposing runs
        /// the handler attached in commandAddScreen_Click, which removes the name-change
        /// subscription. Nodes without an NTreeNode parent are left as they are.
        /// </summary>
        private void commandDeleteScreen_Click(object sender, CommandEventArgs e)
        {
            foreach (NTreeNode item in View.TreeScreenManager.SelectedNodes)
            {
                ScreenTreeNode scrollItem = (ScreenTreeNode)item;
                NTreeNode parrent = scrollItem.Parent as NTreeNode;
                if (parrent != null)
                {
                    DeleteScreen(screens, scrollItem);

                    parrent.Nodes.Remove(scrollItem);
                    scrollItem.Dispose();
                }
            }
        }

        /// <summary>
        /// Counts up from zero while the ascending keys match the counter and stops at the first
        /// gap. Keys {0, 1, 3} give i = 2, so ScreenDevice(3) is stored at key 2. An empty
        /// dictionary gives key 0 with ScreenDevice(1), and keys {0, 1, 2} give key 3.
        /// </summary>
        private static ScreenDevice AddNewScreen(SortedDictionary<int, ScreenDevice> list)
        {
            int i = 0;
            foreach (int key in list.Keys)
            {
                if (i < key)
                    break;
                i++;
            }

            ScreenDevice newScreen = new ScreenDevice(i + 1);
            list[i] = newScreen;

            return newScreen;
        }

        /// <summary>
        /// Throws for a null node before touching the host or the dictionary. The entry is removed
        /// by node.Screen.Index rather than by a key passed in.
        /// </summary>
        private void DeleteScreen(SortedDictionary<int, ScreenDevice> list, ScreenTreeNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("Не задан параметр node.");
            }

            Host.OnDeletingContainer(node.Screen.Container as Control);
            list.Remove(node.Screen.Index);
        }

        /// <summary>
        /// Only containers that implement IEditorScreenView are initialized; anything else,
        /// including null, is ignored.
        /// </summary>
        public void InitializeScreen(Control container)
        {
            IEditorScreenView view = container as IEditorScreenView;

            if (view != null)
            {
                view.Initialize();
            }
        }

        public void UpdateCommands(Control container)
        {

        }

        /// <summary>
        /// Clears every node from the tree, including the previous root, and installs the supplied
        /// root expanded; the screens dictionary is not touched here.
        /// </summary>
        internal void SetRootScreens(NTreeNode root)
        {
            View.TreeScreenManager.Nodes.Clear();

            rootScreens = root;
            View.TreeScreenManager.Nodes.Add(rootScreens);

            rootScreens.Expand();
        }

        internal NTreeNode GetRootScreens()
        {
            return rootScreens;
        }

        /// <summary>
        /// Walks the tree depth first, yielding each node's screen before those of its children.
        /// Every child is cast to ScreenTreeNode, so the root passed in must hold only screen
        /// nodes.
        /// </summary>
        private IEnumerable<ScreenDevice> GetScreensFromRoot(NTreeNode root)
        {
            foreach (ScreenTreeNode item in root.Nodes)
            {
                if (item.Screen != null)
                    yield return item.Screen;

                if (item.Nodes.Count > 0)
                {
                    foreach (ScreenDevice node in GetScreensFromRoot(item))
                    {
                        yield return node;
                    }
                }
            }
        }

        #region IDisposable Members

        /// <summary>
        /// The disposed flag makes repeated calls do nothing. A menu is disposed only if its getter
        /// ever created it, and the commands are only cleared from the dictionary.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    eventManager.Dispose();

                    if (rootScreensContextMenu != null)
                    {
                        rootScreensContextMenu.Dispose();
                    }

                    if (screenContextMenu != null)
                    {
                        screenContextMenu.Dispose();
                    }

                    contextCommands.Clear();
                }

                disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
