// Stand-in for Nevron Diagram batches: insert or delete nodes in a document's active layer.
using System.Collections.Generic;
using System.Linq;
using Nevron.Dom;

namespace Nevron.Diagram.Batches
{
    public class NBatchInsert
    {
        private readonly NDocument document;
        private readonly NNodeList nodes;

        public NBatchInsert(NDocument document, INNode node) : this(document, new NNodeList { node }) { }
        public NBatchInsert(NDocument document, NNodeList nodes) { this.document = document; this.nodes = nodes; }

        public bool CanInsert() => document != null && nodes.Count > 0;

        /// <summary>Adds the nodes to the target (the document's layer).</summary>
        public NTransactionResult Append(NElementCollection target, bool recordHistory)
        {
            var result = new NTransactionResult("Insert");
            foreach (var node in nodes) target.AddChild(node);
            return result;
        }

        public NTransactionResult Insert()
        {
            var result = new NTransactionResult("Insert");
            foreach (var node in nodes) document.ActiveLayer.AddChild(node);
            return result;
        }
    }

    public class NBatchDelete
    {
        private readonly NDocument document;
        private readonly NNodeList nodes;

        public NBatchDelete(NDocument document, NNodeList nodes) { this.document = document; this.nodes = nodes; }

        public bool CanDelete(bool recordHistory) => document != null && nodes.Count > 0;

        /// <summary>Removes the nodes from their parents, with the connectors plugged into them.</summary>
        public NTransactionResult Delete(bool recordHistory)
        {
            // recordHistory is ignored and nothing is recorded for undo, unlike Nevron, which
            // records the deletion when it is true.
            var result = new NTransactionResult("Delete");
            foreach (var node in nodes.ToList())
            {
                if (node is NShape shape && shape.Ports != null)
                    foreach (var plug in shape.Ports.Nodes.OfType<NPort>().SelectMany(port => port.Plugs.OfType<NPlug>()).ToList())
                        if (plug.ParentNode is NPathShape connector && connector.ParentNode is NElementCollection owner) owner.RemoveChild(connector);
                if (node is NPathShape path) { path.StartPlug.Disconnect(); path.EndPlug.Disconnect(); }
                (node.ParentNode as NElementCollection)?.RemoveChild(node);
            }
            return result;
        }
    }
}
