using System;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using Jalmenex.Visualization.ApplicationLayer;

namespace Jalmenex.Visualization.Presenters.Series200
{
    /// <summary>
    /// Обработчик очередей в дереве конфигурации
    /// </summary>
    internal sealed class VisualizationTreePresenter : IVisualizationTreePresenter
    {
        #region Private Fields

        private readonly IExtractDropInfoService _extractDropInfoService;
        private readonly MoveTreeNodeService _moveTreeNodeService;

        #endregion

        #region Constructor

        public VisualizationTreePresenter(IExtractDropInfoService extractDropInfoService)
        {
            _extractDropInfoService = extractDropInfoService;
            _moveTreeNodeService = new MoveTreeNodeService();
        }

        #endregion

        #region IVisualizationTreePresenter implementation

        public void OnDragDrop(NLightUIItemDragDropEventArgs e)
        {
            // Only move drops are handled; a copy drop throws.
            if (_extractDropInfoService.HasCopyDropEffect(e))
            {
                throw new NotSupportedException();
            }

            var (treeNode, newParentTreeNode, insertionPosition) = _extractDropInfoService.FromDragDropEventArgs(e);
            // The target is expanded first so the moved node is visible under it.
            if (!newParentTreeNode.IsExpanded)
            {
                newParentTreeNode.Expand();
            }
            // The tree node is moved before the model, so the model's old parent loop is read from
            // the tree first; the model is then moved from that loop into the target loop.
            var oldParent = treeNode.Parent.GetDataBoundItem<LoopViewModel>();
            _moveTreeNodeService.MoveNodeTo(treeNode, newParentTreeNode, insertionPosition);

            var model = treeNode.GetDataBoundItem<ScreenViewModel>();
            var newParent = newParentTreeNode.GetDataBoundItem<LoopViewModel>();
            _moveTreeNodeService.MoveModelTo(model, oldParent, newParent, insertionPosition);
            // The screen shape is moved into the target loop at the same position as the model,
            // keeping diagram order matched to the tree.
            newParent.MoveShapeToOwnCollection(model.Shape, insertionPosition);
        }

        #endregion
    }
}
