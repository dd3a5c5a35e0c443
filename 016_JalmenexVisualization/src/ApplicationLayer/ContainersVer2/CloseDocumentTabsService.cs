/*
 * Closes the open document tabs that belong to a set of tree nodes. Each node's unique id is
 * looked up through the tab-finding service, nodes with no tab are skipped, and each container
 * found is removed from the host.
 */
using System.Linq;
using System.Collections.Generic;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using Jalmenex.Visualization.Domain;
using Jalmenex.General.Interfaces;


namespace Jalmenex.Visualization.ApplicationLayer.ContainersVer2
{
    internal sealed class CloseDocumentTabsService : ICloseDocumentTabsService
    {
        private readonly IFindDocumentTabService _findDocumentTabService;
        private readonly IHostContract _host;

        public CloseDocumentTabsService(IFindDocumentTabService findDocumentTabService, IHostContract host)
        {
            _findDocumentTabService = findDocumentTabService;
            _host = host;
        }

        public void CloseByTreeNodes(IEnumerable<ITreeNodeDescription> treeNodes)
        {
            // The query is lazy, so each lookup runs just before its container is removed.
            var containers = treeNodes.Select(item => _findDocumentTabService.FindByTreeNode(item.UniqueId)).Where(item => item != null);
            foreach (var container in containers)
            {
                _host.RemoveContainer(container);
            }
        }
    }
}
