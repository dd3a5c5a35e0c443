using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using Jalmenex.General.Interfaces;
using Jalmenex.Visualization.ApplicationLayer;

namespace Jalmenex.Visualization.Presenters
{
    /// <summary>
    /// The rest of the screens manager's presenter (Presenters/TreeScreensPresenter.cs holds the tree
    /// and selection): saving and loading through the device line's processors, the toolbar and the
    /// document tabs.
    /// </summary>
    internal sealed partial class ScreensManagerPresenter
    {
        public IEnumerable<byte> Serialize(ISerializeCommandProcessor commandProcessor)
            => commandProcessor.Handle(new SerializeCommand(_visualizationTree));

        /// <summary>
        /// The tree is replaced whole, and its nodes are built again in one pass.
        /// </summary>
        public void Deserialize(IEnumerable<byte> data, IDeserializeCommandProcessor commandProcessor)
        {
            var descriptions = _visualizationTree.TreeNodeDescriptions;
            descriptions.RaiseListChangedEvents = false;
            descriptions.Clear();
            commandProcessor.Handle(new DeserializeCommand(data.ToArray(), _visualizationTree));
            descriptions.RaiseListChangedEvents = true;
            _treeView.Nodes.Clear();
            InitializeTree();
        }

        public void FillInToolbar(NCommandCollection commands)
        {
            commands.Clear();
            commands.AddRange(GetToolbarCommands().ToArray());
        }

        public IEnumerable<Action> GetUpdateCommandActions() => _updateCommandActions;

        /// <summary>
        /// Closes the editor tabs of every screen and loop of the tree.
        /// </summary>
        public void CloseTabs()
            => _closeDocumentTabsService.CloseByTreeNodes(_visualizationTree.TreeNodeDescriptions.GetAllTreeNodeDescriptions().ToList());

        public DialogResult ShowErrorMessageWithDetails(Exception exception, string title = null)
            => _host.ShowErrorMessageWithDetails(exception, title);
    }
}
