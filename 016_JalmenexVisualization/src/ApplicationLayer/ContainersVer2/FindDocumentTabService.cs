/*
 * Finds an open document tab either by the tree node its editor is bound to or by a document id.
 * Each call reads the host's current list of tabs, so tabs opened or closed since the last call
 * are seen.
 */
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using System;
using System.Linq;
using IHostContract = Jalmenex.ExternalInterfaces.IHostContract;

namespace Jalmenex.Visualization.ApplicationLayer.ContainersVer2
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
			return _host.GetDocumentTabs().FirstOrDefault(item => ContainsTreeNodeEditor(item, treeNodeUniqueId));
		}

		public NUIDocument FindByDocumentId(Guid documentUniqueId)
		{
			return _host.GetDocumentTabs().FindAmongOpenedDocuments(documentUniqueId);
		}

		private static bool ContainsTreeNodeEditor(NUIDocument tab, Guid treeNodeUniqueId)
		{
			// A tab matches only when its client is a view panel whose main view is an editor
			// controller for that tree node. Any other tab is skipped without error.
			if (tab.Client is not IViewPanel viewPanel)
				return false;

			if (viewPanel.GetMainView() is not IEditorController c)
				return false;

			return Equals(c.TreeNodeUniqueId, treeNodeUniqueId);
		}
	}
}
