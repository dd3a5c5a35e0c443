using Nevron.UI.WinForm.Controls;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.Visualization.ApplicationLayer
{
    public interface IDeserializeCommandProcessor
    {
        void Handle(DeserializeCommand command);
    }

    public interface ISerializeCommandProcessor
    {
        IEnumerable<byte> Handle(SerializeCommand command);
    }

    public class SerializeCommand
    {
        public IVisualizationTree VisualizationTree { get; }

        public SerializeCommand(IVisualizationTree visualizationTree)
        {
            VisualizationTree = visualizationTree;
        }
    }

    /// <summary>
    /// Screens and elements on the clipboard.
    /// </summary>
    internal interface IClipboardTool
    {
        void SetData(IEnumerable<ScreenCopyData> copyData);
        void SetData(ScreenDrawingDataObject copyData);
        Task<IEnumerable<ScreenCopyData>> GetScreenData();
        Task<ScreenDrawingDataObject> GetElementsData();
    }

    /// <summary>
    /// Where a dragged tree node is dropped: the node, its new parent and the position there.
    /// </summary>
    internal interface IExtractDropInfoService
    {
        bool HasCopyDropEffect(NLightUIItemDragDropEventArgs e);
        (NTreeNode TreeNode, NTreeNode NewParent, int Position) FromDragDropEventArgs(NLightUIItemDragDropEventArgs e);
    }
}

namespace Jalmenex.Visualization.Infrastructure
{
    public interface ICheckFileExistenceService
    {
        bool IsFileExist(string filePath);
    }
}
