/*
 * Finds open document tabs in the host, either by the tree node that a tab's editor belongs to or
 * by the id of the tab's drawing document.
 */
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using Jalmenex.Visualization.ApplicationLayer.ContainersVer2;
using System;
using System.Linq;

namespace Jalmenex.Visualization.ApplicationLayer
{
    internal sealed class FindDocumentTabService : IFindDocumentTabService
    {
        private readonly IHostContract _host;

        public FindDocumentTabService(IHostContract host)
        {
            _host = host ?? throw new ArgumentNullException(nameof(host));
        }

        public NUIDocument FindByTreeNode(Guid treeNodeUniqueId)
        {
            // Returns the first matching tab in host order, or null when no tab matches.
            return _host.GetDocumentTabs().FirstOrDefault(item => ContainsTreeNodeEditor(item, treeNodeUniqueId));
        }

        public NUIDocument FindByDocumentId(Guid documentUniqueId)
        {
            return _host.GetDocumentTabs().FindAmongOpenedDocuments(documentUniqueId);
        }

        /// <summary>
        /// A tab matches only when its client is a view panel whose main view is an editor
        /// controller with the given TreeNodeUniqueId. Any other tab returns false.
        /// </summary>
        private static bool ContainsTreeNodeEditor(NUIDocument tab, Guid treeNodeUniqueId)
        {
            if (!(tab.Client is IViewPanel panel))
            {
                return false;
            }

            if (!(panel.GetMainView() is IEditorController editor))
            {
                return false;
            }

            return Equals(editor.TreeNodeUniqueId, treeNodeUniqueId);
        }
    }
}
