/*
 * Mirrors a tree of node descriptions into a Nevron tree view and keeps the two in step through
 * list-change and property-change events. It also routes the view's selection to a property grid
 * and to the model's selected descriptions. It handles Ctrl+C/Ctrl+V copy and paste of screens,
 * checks drag-and-drop targets, and builds context menus and toolbar commands from command
 * descriptions. The shared state is `_bindingTreeNodes`, which links each description list to the
 * node collection that shows it. After the model is loaded or reset, `InitializeTree` must run so
 * that this link exists for the root list, and list events are muted while loading.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using MVP;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.Visualization.Entities;
using Jalmenex.Visualization.Helper;
using Jalmenex.Visualization.ApplicationLayer;
using Jalmenex.Visualization.Infrastructure.Adapters;
using Managers;
using Jalmenex.Visualization.Properties;

namespace Jalmenex.Visualization.Presenters
{
    internal sealed partial class ScreensManagerPresenter : BaseViewModel, IScreensManagerPresenter, IShowingMessage
    {
        internal const string SystemScreensName = "SystemScreens";
        internal const string LoopsName = "Loops";
        internal const string ScreenName = "Screen";

        private readonly BaseVisualizationModuleFacade _visualizationModuleFacade;
        private readonly IVisualizationTree _visualizationTree;
        private readonly VisualizationTreeView _treeView;
        private readonly IHostContract _host;
        private readonly IScreenCopyPasteService _copyPasteService;
        private readonly ICloseDocumentTabsService _closeDocumentTabsService;
        /// <summary>
        /// Each toolbar command built by GetToolbarCommands adds one closure here; invoking it sets
        /// that command's Enabled from its description's CanExecuteFunc.
        /// </summary>
        private readonly List<Action> _updateCommandActions = new List<Action>();

        private readonly PropertyGrid _propertyGrid = new PropertyGrid { ToolbarVisible = false, PropertySort = PropertySort.Categorized };

        /// <summary>
        /// Keys are description lists, compared by reference: the root list and each description's
        /// Children list. Each value is the node collection that displays that list, and the
        /// collection's Owner is the matching NTreeNode. An entry also marks a description whose
        /// node has already been built, so GetTreeNode and OnListChanged reuse it.
        /// </summary>
        private readonly ConditionalWeakTable<IList<ITreeNodeDescription>, NTreeNodeCollection> _bindingTreeNodes =
            new ConditionalWeakTable<IList<ITreeNodeDescription>, NTreeNodeCollection>();

        private bool _disposed;

        /// <summary>
        /// The tooltip text is markup, so the footer resource has its newlines replaced with
        /// &lt;br/&gt; to keep its line breaks.
        /// </summary>
        private readonly NRichTextLabel _helpLabel = new NRichTextLabel
                                                     {
                                                         Width = 16,
                                                         Height = 16,
                                                         Item = { Image = Resources.Information_16 },
                                                         SizeToContent = true,
                                                         StrokeInfo = { Draw = false },
                                                         ShadowInfo = { Draw = false },
                                                         FillInfo = { FillStyle = FillStyle.Solid, Color = Color.White},
                                                         Anchor = AnchorStyles.Top | AnchorStyles.Right,
                                                         TooltipInfo =
                                                         {
                                                             CaptionText = "<b>" + Resources.Information + "</b>",
                                                             CaptionImage = Resources.Information_16,
                                                             FooterText = "<br/>" + Resources.DropWithButtonShift.Replace(Environment.NewLine, "<br/>"),
                                                             VisibleDuration = -1,
                                                             InitialDelay = 100
                                                         }
                                                     };

        /// <summary>
        /// The module's tree view sends its mouse, key and drag events to the On* members.
        /// </summary>
        public ScreensManagerPresenter(VisualizationTreeView treeView, IVisualizationTree visualizationTree, BaseVisualizationModuleFacade visualizationModuleFacade, IHostContract host, ICloseDocumentTabsService closeDocumentTabsService)
        {
            _visualizationModuleFacade = visualizationModuleFacade;
            // A null tree throws InvalidOperationException and a null host throws
            // ArgumentNullException. A null facade fails on the next line when its
            // CopyPasteService is read.
            _visualizationTree = visualizationTree ?? throw new InvalidOperationException();
            _host = host ?? throw new ArgumentNullException(nameof(host));
            _copyPasteService = visualizationModuleFacade.CopyPasteService;
            _closeDocumentTabsService = closeDocumentTabsService;
            _treeView = treeView;

            // Changes to the root list reach OnListChanged, which throws unless InitializeTree has
            // registered that list in _bindingTreeNodes.
            _visualizationTree.TreeNodeDescriptions.ListChanged += new WeakEventHandler<ListChangedEventArgs>(OnListChanged).Handler;

            _propertyGrid.PropertyValueChanged += OnPropertyGridPropertyValueChanged;
        }

        public void OnTreeViewKeyDown(KeyEventArgs e)
        {
            // Copying does nothing when SelectScreensToCopy yields no screens, and pasting does
            // nothing without a single target group.
            if (e.Control && e.KeyCode == Keys.C)
            {
                var source = SelectScreensToCopy();
                if (!source.Any())
                {
                    return;
                }

                _copyPasteService.Copy(source);
            }
            else if (e.Control && e.KeyCode == Keys.V)
            {
                var target = SelectGroupForPaste();
                if (target == null)
                {
                    return;
                }

                // The cast yields null when the tree is not a VisualizationTree, and that null is
                // passed on to the service.
                _copyPasteService.PasteToGroup(target, _visualizationTree as VisualizationTree);
            }
        }

        /// <summary>
        /// With exactly one selected node that is a loop, all of that loop's children are returned;
        /// the cast throws if any child is not a ScreenViewModel. Otherwise the selected screens
        /// are returned only when all of them share a parent. For example, screens A and B in loop
        /// L1 plus C in L2 give an empty result. The query is lazy and runs again on each
        /// enumeration.
        /// </summary>
        private IEnumerable<ScreenViewModel> SelectScreensToCopy()
        {     
            var selectedNodes = _treeView.SelectedNodes;
            if (selectedNodes.Count() == 1)
            {
                var loopViewModel = selectedNodes.Select(n => n.Tag).Single() as LoopViewModel;
                if (loopViewModel != null)
                {
                    return loopViewModel.Children.Cast<ScreenViewModel>();
                }
            }

            var selectedItems = _treeView.SelectedNodes.Select(n => n.Tag).OfType<ScreenViewModel>();
            var firstGroup = selectedItems.FirstOrDefault()?.Parent;
            bool isSelectedScreensHaveSameTarget = selectedItems.All(s => s.Parent.Equals(firstGroup));
            return isSelectedScreensHaveSameTarget ? selectedItems : Enumerable.Empty<ScreenViewModel>();
        }

        /// <summary>
        /// Uses the same rules as SelectScreensToCopy but returns the group itself. If no screens
        /// are selected, firstGroup is null and All over nothing is true, so null is returned. If
        /// the common parent is not a LoopViewModel, firstGroup is null and Equals(null) fails, so
        /// null is returned too.
        /// </summary>
        private LoopViewModel SelectGroupForPaste()
        {
            var selectedNodes = _treeView.SelectedNodes;
            if (selectedNodes.Count() == 1)
            {
                var loopViewModel = selectedNodes.Select(n => n.Tag).Single() as LoopViewModel;
                if (loopViewModel != null)
                {
                    return loopViewModel;
                }
            }

            var selectedItems = _treeView.SelectedNodes.Select(n => n.Tag).OfType<ScreenViewModel>();
            var firstGroup = selectedItems.FirstOrDefault()?.Parent as LoopViewModel;
            bool isSelectedScreensHaveSameTarget = selectedItems.All(s => s.Parent.Equals(firstGroup));
            return isSelectedScreensHaveSameTarget ? firstGroup : null;
        }


        private void OnVScrollBarVisibleChanged(object sender, EventArgs eventArgs)
        {
            CorrectHelpLabelLayout();
        }

        public void OnTreeViewBackColorChanged()
        {
            _helpLabel.FillInfo.Color = NUIManager.Palette.Window;
        }

        private void OnTreeViewClientSizeChanged(object sender, EventArgs eventArgs)
        {
            CorrectHelpLabelLayout();
        }

        /// <summary>
        /// Pins the help label 2 pixels inside the top-right corner of the visible area. For
        /// example, Right = 200 and a width of 16 give X = 182. The location is assigned only when
        /// it changes, which avoids needless relayout.
        /// </summary>
        public void CorrectHelpLabelLayout()
        {
            var newLocation = new Point(_treeView.ViewRectangle.Right - _helpLabel.Width - 2, _treeView.ViewRectangle.Y + 2);
            if (!newLocation.Equals(_helpLabel.Location))
            {
                _helpLabel.Location = newLocation;
            }
        }

        /// <summary>
        /// After a grid edit, the edited object's IDataErrorInfo indexer is asked about the changed
        /// property by name. Any non-null error string is shown as an exclamation message, but the
        /// edit itself stays in place.
        /// </summary>
        private void OnPropertyGridPropertyValueChanged(object o, PropertyValueChangedEventArgs e)
        {
            var dataErrorInfo = ((PropertyGrid)o).SelectedObject as IDataErrorInfo;
            if (dataErrorInfo == null)
            {
                return;
            }

            if (dataErrorInfo[e.ChangedItem.PropertyDescriptor?.Name] is string error)
            {
                _host.ShowMessage(error, MessageBoxButtons.OK, JalmenexSystemImages.Exclamation);
            }
        }

        /// <summary>
        /// Drop is cancelled exactly when CanDropNode rejects it; null arguments leave the event
        /// untouched.
        /// </summary>
        public void OnTreeViewItemDragDroping(ActionEventArgs<NLightUIItemDragDropEventArgs> e)
        {
            var args = e.Value;
            if (args == null)
            {
                return;
            }

            e.Canceled = !CanDropNode(args);
        }

        public void OnTreeNodeItemDrag(NTreeNode node, NLightUIItemDragDropEventArgs e)
        {
            // A drag while more than one node is selected always shows the No cursor, even if the
            // drop check below passes.
            if (_treeView.SelectedNodes.Length > 1)
            {
                e.Cursor = Cursors.No;
            }

            // The hovered node must be recorded before CanDropNode runs, because that check reads
            // DragOverItem.
            e.SetDragOverItem(node);
            if (!CanDropNode(e))
            {
                e.Cursor = Cursors.No;
            }
        }

        /// <summary>
        /// Link effects are refused outright. The Copy rule is tested before the Move rule, so an
        /// effect carrying both uses Copy. Copy asks whether the dragged description may go into
        /// the hovered node's parent at the index under the mouse, placing it as a sibling. Move
        /// asks whether it may be appended as the hovered node's last child. Tags that are not
        /// ITreeNodeDescription throw InvalidCastException.
        /// </summary>
        private bool CanDropNode(NLightUIItemDragDropEventArgs args)
        {
            var nodeDescription = (ITreeNodeDescription)args.Item.Tag;
            var dragOverItem = args.DragOverItem;
            if (dragOverItem == null)
            {
                return false;
            }

            var dragOverItemTreeData = (ITreeNodeDescription)dragOverItem.Tag;

            if ((args.Effect & DragDropEffects.Link) != 0)
            {
                return false;
            }

            if ((args.Effect & DragDropEffects.Copy) != 0)
            {
                return nodeDescription.CanMoveTo(dragOverItemTreeData.Parent, _treeView.GetDropTargetIndex(dragOverItem, args.MousePosition));
            }

            if ((args.Effect & DragDropEffects.Move) != 0)
            {
                return nodeDescription.CanMoveTo(dragOverItemTreeData, dragOverItemTreeData.Children.Count);
            }

            return false;
        }

        /// <summary>
        /// Right-clicking a node that is already selected keeps the whole selection, so the context
        /// menu acts on all of it. Right-clicking any other node replaces the selection with that
        /// node alone.
        /// </summary>
        public void OnTreeNodeMouseDown(NTreeNode node, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (node == null)
                {
                    return;
                }

                if (_visualizationTree.SelectedNodeDescriptions.Contains(node.Tag))
                {
                    return;
                }

                _visualizationTree.SelectedNodeDescriptions = new List<ITreeNodeDescription> { (ITreeNodeDescription)node.Tag };
                node.Selected = true;
            }
        }

        public void OnTreeViewItemNotify(NLightUIItemNotifyData data)
        {
            switch (data.NotifyCode)
            {
            case NLightUINotifyCode.ItemSelecting:
                // Setting Handled blocks the selection; IsSelectingOtherNodeType decides whether a
                // Ctrl or Shift selection would mix node types.
                data.Handled = IsSelectingOtherNodeType(data.Sender as NTreeNode);
                break;

            case NLightUINotifyCode.ItemSelected:
                // The selection counts as multi-select only when Ctrl, Shift or both are held,
                // with no other modifier.
                var isMultiSelect = Control.ModifierKeys == Keys.Control || Control.ModifierKeys == Keys.Shift || Control.ModifierKeys == (Keys.Shift | Keys.Control);
                SelectNode((NTreeNode)data.Sender, isMultiSelect: isMultiSelect);
                break;

            case NLightUINotifyCode.ItemDoubleClick:
                var node = (NTreeNode)data.Sender;
                // Only leaf nodes run their default command on double-click; the command gets a
                // list holding just that node.
                if (node.Nodes.Count <= 0 && node.Tag is ITreeNodeDescription treeNodeData)
                {
                    var defaultCommand = treeNodeData.GetDefaultCommand();
                    defaultCommand?.Execute(() => new List<ITreeNodeDescription> { treeNodeData });
                }

                break;
            }
        }

        /// <summary>
        /// Compares runtime types of Tags. For example, a Ctrl-click on a screen while a loop is
        /// the first selected node returns true, and the selection is refused. Plain clicks and
        /// empty selections are never blocked.
        /// </summary>
        private bool IsSelectingOtherNodeType(NTreeNode node)
        {
            if (node == null)
            {
                return false;
            }

            if (Control.ModifierKeys != Keys.Control && Control.ModifierKeys != Keys.Shift && Control.ModifierKeys != (Keys.Shift | Keys.Control))
            {
                return false;
            }

            if (_treeView.SelectedNodes.Count() <= 0)
            {
                return false;
            }

            var firstSelectedNode = _treeView.SelectedNodes.First();
            return node.Tag.GetType() != firstSelectedNode?.Tag.GetType();
        }

        private void SelectNode(NTreeNode node, bool isMultiSelect = false)
        {
            // The old grid object is unhooked first so that its later changes no longer refresh
            // the grid.
            if (_propertyGrid.SelectedObject is INotifyPropertyChanged notify)
            {
                notify.PropertyChanged -= OnTreeNodePropertyChanged;
            }

            // In single-select mode every other node is deselected, so the view and the list
            // pushed to the model agree. A null node with isMultiSelect false yields a list
            // holding one null.
            if (node != null && !isMultiSelect)
            {
                foreach (NTreeNode item in _treeView.SelectedNodes.Except(Enumerable.Repeat(node, 1)))
                {
                    item.Selected = false;
                }

                if (!node.Selected)
                {
                    node.Selected = true;
                }
            }

            var nodeDescription = (ITreeNodeDescription)node?.Tag;
            var selectedNodeDescriptions = isMultiSelect ? _treeView.SelectedNodes.Select(n => n.Tag).OfType<ITreeNodeDescription>().ToList()
                                                         : new List<ITreeNodeDescription> { nodeDescription };

            _visualizationTree.SelectedNodeDescriptions = selectedNodeDescriptions;
            // The property grid shows an object only when exactly one node is selected; a
            // multi-selection clears it. A graphic module's node shows the module's own properties,
            // so that its name row renames the screen there.
            _propertyGrid.SelectedObject = _treeView.SelectedNodes.Count() == 1 ? (nodeDescription as Domain.ContainersVer2.TreeNodeModel)?.PropertiesViewModel ?? nodeDescription : null;

            // Subscribing after the assignment ties refreshes to the object the grid now shows.
            if (_propertyGrid.SelectedObject is INotifyPropertyChanged npc)
            {
                npc.PropertyChanged += OnTreeNodePropertyChanged;
            }
        }

        private void OnTreeNodePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Refreshing redraws the grid when the shown object changes a value outside the grid.
            _propertyGrid.Refresh();
        }

        public List<Control> VisualizationItemView => new List<Control> { _helpLabel, _treeView };
        public Control PropertyView => _propertyGrid;

        public void ShowDefaultPage()
        {
            _visualizationTree.ShowDefaultPage();
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            // Every list raising this event must have been registered through GetTreeNode or
            // InitializeTree; otherwise this throws.
            var list = sender as IList<ITreeNodeDescription> ?? throw new InvalidOperationException();
            if (!_bindingTreeNodes.TryGetValue(list, out var nodes))
            {
                throw new InvalidOperationException();
            }

            switch (e.ListChangedType)
            {
            case ListChangedType.ItemAdded:
                // The tree node is inserted at the same index the list reported, keeping the node
                // collection a positional mirror of the description list; ItemDeleted relies on
                // that by removing at NewIndex. A description not yet shown comes with its children
                // (a new group with its first screen).
                var added = list[e.NewIndex];
                // A description whose Children list is already registered has a node, as a moved
                // node does, and that node is reused; any other description gets a fresh subtree.
                var newItem = _bindingTreeNodes.TryGetValue(added.Children, out _) ? GetTreeNode(added) : GetTreeNodesFromDescriptions(new[] { added }).Single();
                nodes.Insert(e.NewIndex, newItem);
                var parent = (NTreeNode)newItem.Parent;
                // The parent is expanded so that the inserted node is visible.
                if (parent != null && !parent.IsExpanded)
                {
                    parent.Expand();
                }
                break;

            case ListChangedType.ItemDeleted:
                // For deletions, IBindingList reports the removed position in NewIndex.
                nodes.RemoveAt(e.NewIndex);
                break;

            case ListChangedType.Reset:
                // Reset only empties the view and does not rebuild it; other change types such as
                // ItemChanged are ignored.
                nodes.Clear();
                break;
            }
        }

        private void OnTreeNodeDescriptionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var treeNodeDescription = (ITreeNodeDescription)sender;
            // The description's Children list leads to its node collection, whose Owner is the
            // node to update.
            if (!_bindingTreeNodes.TryGetValue(treeNodeDescription.Children, out var nodes))
            {
                throw new InvalidOperationException();
            }

            switch (e.PropertyName)
            {
            case nameof(ITreeNodeDescription.Text):
                // Text is written to the node, while Description goes to the node tooltip's
                // ContentText; other property names are ignored.
                SetTreeNodePropertyValue(nodes.Owner, treeNodeDescription.Text, "Text");
                break;

            case nameof(ITreeNodeDescription.Description):
                SetTreeNodePropertyValue(((NTreeNode)nodes.Owner).TooltipInfo, treeNodeDescription.Description, "ContentText");
                break;
            }
        }

        /// <summary>
        /// Sets a public property by name through reflection, and throws InvalidOperationException
        /// when the type has no such property.
        /// </summary>
        private static void SetTreeNodePropertyValue(object obj, object value, string propertyName)
        {
            var prop = obj.GetType().GetProperty(propertyName);
            if (prop == null)
            {
                throw new InvalidOperationException();
            }

            prop.SetValue(obj, value, null);
        }

        /// <summary>
        /// Works lazily, one description at a time, but each node's children are built at once
        /// through recursion. Adding them between Suspend and Resume batches the adds.
        /// </summary>
        private IEnumerable<NTreeNode> GetTreeNodesFromDescriptions(IEnumerable<ITreeNodeDescription> descriptions)
        {
            foreach (var nodeDescription in descriptions)
            {
                var treeNode = GetTreeNode(nodeDescription);
                var collection = treeNode.Nodes;
                collection.Suspend();
                collection.AddRange(GetTreeNodesFromDescriptions(nodeDescription.Children).ToArray());
                collection.Resume();

                yield return treeNode;
            }
        }

        /// <summary>
        /// Returns the existing node when the description's Children list is registered. Otherwise
        /// it builds the node, registers the list, and then subscribes to the list and to the
        /// description. It registers before subscribing so that later events can find the
        /// collection.
        /// </summary>
        private NTreeNode GetTreeNode(ITreeNodeDescription nodeDescription)
        {
            if (nodeDescription == null)
            {
                throw new ArgumentNullException(nameof(nodeDescription));
            }

            var children = nodeDescription.Children;
            if (_bindingTreeNodes.TryGetValue(children, out var treeNodes))
            {
                return (NTreeNode)treeNodes.Owner;
            }

            var node = new NTreeNode { Tag = nodeDescription };
            node.Text = nodeDescription.Text;
            node.Image = nodeDescription.Image;
            // CreateContextMenu returns null when the description has no commands, which leaves
            // the node without a menu.
            node.ContextMenu = CreateContextMenu(nodeDescription, nodeDescription.GetContextMenuCommands());
            var nodeCollection = node.Nodes;

            _bindingTreeNodes.Add(children, nodeCollection);

            // binding
            nodeDescription.Children.ListChanged += new WeakEventHandler<ListChangedEventArgs>(OnListChanged).Handler;
            nodeDescription.PropertyChanged += new WeakEventHandler<PropertyChangedEventArgs>(OnTreeNodeDescriptionPropertyChanged).Handler;

            return node;
        }



        public int GetAllocatedSize(ICollection<byte> visualizationData, ICollection<byte> constantData)
        {
            return _visualizationModuleFacade.GetVisualizationAllocatedSize(visualizationData, constantData);
        }

        /// <summary>
        /// The iterator is lazy, so commands and their update closures are created only while
        /// enumerating. Each further enumeration makes new commands and appends more closures to
        /// _updateCommandActions.
        /// </summary>
        public IEnumerable<NCommand> GetToolbarCommands()
        {
            foreach (var commandDescription in _visualizationTree.GetToolbarCommands())
            {
                var command = new NCommand(new NCommandProperties { Text = commandDescription.Text, TooltipText = commandDescription.Description });
                command.Properties.ImageInfo.Image = commandDescription.Image;
                // The selection is read when the button is clicked, not when the command is built.
                command.Click += (a, b) => commandDescription.Command.Execute(() => _visualizationTree.SelectedNodeDescriptions);

                _updateCommandActions.Add(() => command.Enabled = commandDescription.CanExecuteFunc());

                yield return command;
            }
        }

        public IEnumerable<ITreeNodeDescription> GetTreeNodeDescriptions()
        {
            return _visualizationTree.TreeNodeDescriptions;
        }

        private void InitializeTree()
        {
            var nodes = _treeView.Nodes;
            var rootList = (IList<ITreeNodeDescription>)_visualizationTree.TreeNodeDescriptions;
            // ConditionalWeakTable.Add throws on an existing key, so the root list's old entry is
            // removed before the tree view's node collection is linked to it.
            _bindingTreeNodes.Remove(rootList);
            _bindingTreeNodes.Add(rootList, nodes);
            nodes.AddRange(GetTreeNodesFromDescriptions(_visualizationTree.TreeNodeDescriptions).ToArray());

            // Selecting the first visible node fills the property grid and the model's selection
            // right after loading.
            SelectNode((NTreeNode)nodes.FirstVisible, false);
            _treeView.Expand(0, true);
        }

        public void ResetData()
        {
            var descriptions = _visualizationTree.TreeNodeDescriptions;
            // Muting list events keeps OnListChanged from mirroring each step of the load;
            // InitializeTree then builds the view in one pass.
            descriptions.RaiseListChangedEvents = false;
            _visualizationModuleFacade.LoadDefaultTree(_visualizationTree);
            descriptions.RaiseListChangedEvents = true;
            InitializeTree();
        }

        public IEnumerable<byte> Serialize()
        {
            return _visualizationTree.Serialize();
        }

        public void Deserialize(IEnumerable<byte> data)
        {
            // Uses the same mute, load and rebuild order as ResetData, with the host supplying the
            // surrogate selector for variables.
            var descriptions = _visualizationTree.TreeNodeDescriptions;
            descriptions.RaiseListChangedEvents = false;
            _visualizationTree.Deserialize(data, _host.CreateVariableSurrogateSelector());
            descriptions.RaiseListChangedEvents = true;
            InitializeTree();
        }

        public IVisualObject AnaliseVisualization(IBuilderFacade buildingFacade)
        {
            return _visualizationModuleFacade.AnalizeVisualization(_visualizationTree, buildingFacade);
        }

        #region Implements IShowingMessage

        public DialogResult ShowMessage(string text, MessageBoxButtons buttons, Image image)
        {
            return _host.ShowMessage(text, buttons, image);
        }

        public DialogResult ShowMessage(IWin32Window owner, string text, MessageBoxButtons buttons, Image image)
        {
            return _host.ShowMessage(text, buttons, image, owner, null, null);
        }

        /// <summary>
        /// This presenter shows only message boxes, so notifications throw NotSupportedException.
        /// </summary>
        public void ShowNotification(string title, string message, Image image)
        {
            throw new NotSupportedException();
        }

        #endregion

        /// <summary>
        /// A separator adds no command and instead sets BeginGroup on the next real command. For
        /// example, [A, separator, B] gives A and then B starting a group, and a trailing separator
        /// leaves nothing. The beginGroup flag is shared across calls of the lambda, so it relies
        /// on ToArray running the selector once, in order. Each command's Tag keeps its description
        /// for OnContextMenuShowing.
        /// </summary>
        private NContextMenu CreateContextMenu(ITreeNodeDescription nodeDescription, IEnumerable<ICommandDescription> commandDescriptions)
        {
            var descriptions = commandDescriptions.ToList();
            if (descriptions.Count == 0)
            {
                return null;
            }

            var contextMenu = new NContextMenu();

            bool beginGroup = false;
            contextMenu.Commands.AddRange(descriptions.Select(item =>
                                                              {
                                                                  if (item == SeparatorCommandDescription.Instance)
                                                                  {
                                                                      beginGroup = true;
                                                                      return null;
                                                                  }

                                                                  var command = new NCommand(new NCommandProperties { Text = item.Text, BeginGroup = beginGroup, Tag = item });
                                                                  beginGroup = false;
                                                                  command.Properties.ImageInfo.Image = item.Image;
                                                                  command.Click +=
                                                                      (a, b) => item.Command.Execute(() => _visualizationTree.SelectedNodeDescriptions);
                                                                  return command;
                                                              }).Where(item => item != null).ToArray());

            contextMenu.Showing += OnContextMenuShowing;

            return contextMenu;
        }

        /// <summary>
        /// A graphic module's command (ContainersVer2) is asked about the nodes it would act on: the selection.
        /// </summary>
        private void OnContextMenuShowing(object sender, CancelEventArgs e)
        {
            foreach (NCommand item in ((NContextMenu)sender).Commands)
            {
                var icd = item.Properties.Tag as ICommandDescription;
                // Commands without a description stay enabled, and other descriptions decide
                // through CanExecuteFunc.
                item.Enabled = (icd == null) || (icd is ApplicationLayer.ContainersVer2.CommandViewModel model
                    ? model.GetEnabledStateByTreeNodes(_visualizationTree.SelectedNodeDescriptions) : icd.CanExecuteFunc());
            }
        }

        /// <summary>
        /// Disposes each node's context menu and then the node, followed by the tree view, the grid
        /// and the help label. The flag turns repeated calls into no-ops.
        /// </summary>
        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            var allNodes = _treeView.Nodes.GetAllTreeNodes().ToArray();
            foreach (var node in allNodes)
            {
                node.ContextMenu?.Dispose();
                node.Dispose();
            }

            _treeView.Dispose();
            _propertyGrid.Dispose();
            _helpLabel.Dispose();

            _disposed = true;
        }
    }
}
