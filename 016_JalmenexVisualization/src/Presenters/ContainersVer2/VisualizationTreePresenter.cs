/*
 * Handles a tree node dropped onto a new parent. The move is first sent as a MoveTreeNodeCommand
 * to the command processor and only then repeated locally in the model tree and the UI tree. Copy
 * drops throw NotSupportedException.
 */
using CommandProcessor;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using Jalmenex.Visualization.ApplicationLayer;
using Jalmenex.Visualization.Domain;
using VisualizationContext.Messages.Commands;
using Jalmenex.General.Interfaces;

namespace Jalmenex.Visualization.Presenters.ContainersVer2
{
    /// <summary>
    /// Обработчик очередей в дереве конфигурации
    /// </summary>
    internal sealed class VisualizationTreePresenter : IVisualizationTreePresenter
    {
        #region Private Fields

        private readonly ICommandProcessor _visualizationModule;
        private readonly IExtractDropInfoService _extractDropInfoService;
        private readonly MoveTreeNodeService _moveTreeNodeService;

        #endregion

        #region Constructor

        public VisualizationTreePresenter(ICommandProcessor visualizationModule, IExtractDropInfoService extractDropInfoService)
        {
            _visualizationModule = visualizationModule;
            _extractDropInfoService = extractDropInfoService;
            _moveTreeNodeService = new MoveTreeNodeService();
        }

        #endregion

        #region IVisualizationTreePresenter implementation

        public void OnDragDrop(NLightUIItemDragDropEventArgs e)
        {
            if (_extractDropInfoService.HasCopyDropEffect(e))
            {
                throw new System.NotSupportedException();
            }

            var (treeNode, newParentTreeNode, insertionPosition) = _extractDropInfoService.FromDragDropEventArgs(e);
            if (!newParentTreeNode.IsExpanded)
            {
                newParentTreeNode.Expand();
            }

            var treeNodeDescription = treeNode.GetDataBoundItem<ITreeNodeDescription>();
            // The parent descriptions are read while the node still sits under its old parent.
            var oldParentDescription = treeNode.Parent.GetDataBoundItem<ITreeNodeDescription>();
            var newParentDescription = newParentTreeNode.GetDataBoundItem<ITreeNodeDescription>();

            // The command carries only ids and the raw position. If this call throws, neither
            // local move below runs.
            _visualizationModule.Handle(new MoveTreeNodeCommand(treeNodeDescription.UniqueId, newParentDescription.UniqueId, insertionPosition))
                .ThrowIfCommandExecutedWithException();
            
            // Each move takes insertionPosition by value and makes its own same-parent adjustment,
            // so the model move's decrement does not carry over into the node move. The model is
            // moved first, then the UI node.
            _moveTreeNodeService.MoveModelTo(treeNodeDescription, oldParentDescription, newParentDescription, insertionPosition);
            _moveTreeNodeService.MoveNodeTo(treeNode, newParentTreeNode, insertionPosition);
        }

        #endregion
    }
}
