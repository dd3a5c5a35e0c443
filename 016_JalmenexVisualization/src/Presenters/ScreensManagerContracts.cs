using System.Windows.Forms;
using Nevron.GraphicsCore;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.Visualization.ApplicationLayer;

namespace Jalmenex.Visualization
{
    /// <summary>
    /// The screens manager panel: the tree with its toolbar and the property grid.
    /// </summary>
    public interface IScreensManagerView
    {
        void ShowDefaultPage();
        IEnumerable<ITreeNodeDescription> GetTreeNodeDescriptions();
        void ResetData();
    }

    /// <summary>
    /// What the screens manager panel and the module ask of the presenter of the screens tree.
    /// </summary>
    internal interface IScreensManagerPresenter
    {
        List<Control> VisualizationItemView { get; }
        Control PropertyView { get; }
        void ShowDefaultPage();
        IEnumerable<ITreeNodeDescription> GetTreeNodeDescriptions();
        void ResetData();
        void FillInToolbar(NCommandCollection commands);
        IEnumerable<byte> Serialize(ISerializeCommandProcessor commandProcessor);
        void Deserialize(IEnumerable<byte> data, IDeserializeCommandProcessor commandProcessor);
        IVisualObject AnaliseVisualization(IBuilderFacade buildingFacade);
        int GetAllocatedSize(ICollection<byte> visualizationData, ICollection<byte> constantData);
        IEnumerable<Action> GetUpdateCommandActions();
        void CloseTabs();
        void CorrectHelpLabelLayout();
        void OnTreeNodeMouseDown(NTreeNode node, MouseEventArgs args);
        void OnTreeViewItemNotify(NLightUIItemNotifyData data);
        void OnTreeNodeItemDrag(NTreeNode node, NLightUIItemDragDropEventArgs args);
        void OnTreeViewItemDragDroping(ActionEventArgs<NLightUIItemDragDropEventArgs> args);
        void OnTreeViewBackColorChanged();
        void OnTreeViewKeyDown(KeyEventArgs args);
    }

    /// <summary>
    /// The screens tree control as the module facades see it.
    /// </summary>
    internal interface IVisualizationTreeView
    {
        IEnumerable<NTreeNode> GetSelectedTreeNodes();
        NTreeNode VisibleNodeFromY(int y);
        int GetDropTargetIndex(NLightUIItem target, NPoint point);
    }

    /// <summary>
    /// Moves the dropped tree nodes, for one device line.
    /// </summary>
    internal interface IVisualizationTreePresenter
    {
        void OnDragDrop(NLightUIItemDragDropEventArgs e);
    }

    /// <summary>
    /// A document tab of the screen editor.
    /// </summary>
    internal interface IEditorScreenView
    {
        string Name { get; set; }
        BaseVisualizationItemEditorPresenter Presenter { get; }
    }

    /// <summary>
    /// An editor that shows a node of the screens tree.
    /// </summary>
    internal interface IEditorController
    {
        Guid TreeNodeUniqueId { get; }
        float ScaleValue { get; set; }
    }

    /// <summary>
    /// A module whose visualization resources follow the device description.
    /// </summary>
    internal interface IUpdateVisualizationModule
    {
        void ReleaseVisualizationResources();
        void UpdateByDisplayDescriptor(ProgrammableRelay.DeviceDescription deviceDescription, string binTemporaryPath);
        void ReloadVisualizationResources();
    }
}

namespace Jalmenex.Visualization.ApplicationLayer
{
    internal interface ICloseDocumentTabsService
    {
        void CloseByTreeNodes(IEnumerable<ITreeNodeDescription> treeNodes);
    }
}

namespace Jalmenex.Visualization
{
    /// <summary>
    /// The presenter of a screen editor tab: its content, toolbar and the host's selection.
    /// </summary>
    public abstract class BaseVisualizationItemEditorPresenter
    {
        protected BaseVisualizationItemEditorPresenter(IHostContract host)
        {
            Host = host;
        }

        public IHostContract Host { get; }

        public abstract IDocument Document { get; }

        public abstract string Title { get; }

        internal abstract Control GetContent();

        internal virtual IEnumerable<NCommand> GetToolbarCommands() => Enumerable.Empty<NCommand>();

        /// <summary>
        /// The property grid shows the single selected element, or nothing.
        /// </summary>
        protected void OnVisualizationItemViewSelectionChanged(IEnumerable<ISelectableElement> selected)
        {
            var list = selected.ToList();
            Host.SelectPropertyElement(list.Count == 1 ? list[0].GetSelectableElementProperty() : null);
        }
    }
}
