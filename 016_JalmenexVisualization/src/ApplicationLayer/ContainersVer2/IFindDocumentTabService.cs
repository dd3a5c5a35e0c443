/*
 * Contract for finding an open document tab by tree node id or by document id.
 */
using Nevron.UI.WinForm.Controls;
using System;

namespace Jalmenex.Visualization.ApplicationLayer.ContainersVer2
{
	public interface IFindDocumentTabService
	{
		NUIDocument FindByTreeNode(Guid treeNodeUniqueId);

		NUIDocument FindByDocumentId(Guid documentUniqueId);
	}
}
