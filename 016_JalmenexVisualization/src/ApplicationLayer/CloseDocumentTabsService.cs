/*
 * Closes the document tabs that show the drawings behind the given tree nodes. CloseByTreeNodes
 * pulls drawing documents from the nodes, looks up each document's tab by its UniqueId through the
 * find-tab service, and asks the host to remove that container.
 */
using System;
using System.Collections.Generic;
using Nevron.Diagram;
using Jalmenex.ExternalInterfaces;
using Jalmenex.Visualization.ApplicationLayer;
using Jalmenex.Visualization.ApplicationLayer.ContainersVer2;
using Jalmenex.Visualization.Domain;
using Jalmenex.Visualization.Presenters;
using Jalmenex.General.Interfaces;

namespace Jalmenex.Visualization.ApplicationLayer
{
    /// <summary>
    /// Сервис закрывает открытые вкладки для переданных узлов дерева
    /// </summary>
    public class CloseDocumentTabsService : ICloseDocumentTabsService
    {
        private readonly IFindDocumentTabService _findDocumentTabService;
        private readonly IHostContract _host;

        public CloseDocumentTabsService(IFindDocumentTabService findDocumentTabService, IHostContract host)
        {
            _findDocumentTabService = findDocumentTabService ?? throw new ArgumentNullException(nameof(findDocumentTabService));
            _host = host ?? throw new ArgumentNullException(nameof(host));
        }

        public void CloseByTreeNodes(IEnumerable<ITreeNodeDescription> treeNodes)
        {
            // Documents are produced lazily, so each tab is closed as soon as its node is reached,
            // not after all nodes have been read.
            foreach (var document in GetDocumentsFromTreeNodes(treeNodes))
            {
                CloseDocumentTab(document);
            }
        }

        private static IEnumerable<NDrawingDocument> GetDocumentsFromTreeNodes(
            IEnumerable<ITreeNodeDescription> treeNodes)
        {
            foreach (var description in treeNodes)
            {
                // Nodes that are not visualization items, and items whose document is null, yield
                // nothing and are skipped.
                if (description is BaseVisualizationItemViewModel visualizationItem)
                {
                    var document = visualizationItem.GetDocument();
                    if (document != null)
                    {
                        yield return document;
                    }
                }
            }
        }

        private void CloseDocumentTab(NDrawingDocument document)
        {
            var tab = _findDocumentTabService.FindByDocumentId(document.UniqueId);
            // A document with no open tab is left alone, so passing nodes whose tabs are already
            // closed does nothing.
            if (tab != null)
            {
                _host.RemoveContainer(tab);
            }
        }
    }
}
