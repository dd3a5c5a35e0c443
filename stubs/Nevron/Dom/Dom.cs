// Stand-in for Nevron Dom: node, element and service contracts and the node list.
using System;
using System.Collections.Generic;
using System.Linq;
using Nevron.Filters;

namespace Nevron.Dom
{
    public interface INNode
    {
        string Name { get; set; }
        INNode ParentNode { get; }
        object Tag { get; set; }
    }

    public interface INElement : INNode
    {
    }

    public interface INReferenceProvider
    {
        object ProvideReference(Type referenceType);
    }

    public enum ServiceStatus { Stopped, Started, Paused, Running }

    public interface INService
    {
        ServiceStatus Status { get; }
        void Start();
        void Stop();
        void Pause();
        void Resume();
        void Restart();
    }

    [Serializable]
    public class NNodeList : List<INNode>
    {
        public NNodeList() { }
        public NNodeList(IEnumerable<INNode> nodes) : base(nodes) { }

        public bool Exist(Func<INNode, bool> predicate) => this.Any(predicate);

        /// <summary>The nodes of the given type, as an array of that type.</summary>
        public Array ToArray(Type type)
        {
            var nodes = this.Where(type.IsInstanceOfType).ToArray();
            var result = Array.CreateInstance(type, nodes.Length);
            Array.Copy(nodes, result, nodes.Length);
            return result;
        }

        /// <summary>The nodes that pass the filter, in order.</summary>
        public NNodeList Filter(INFilter filter)
        {
            var result = new NNodeList();
            foreach (var node in this)
                if (filter.Filter(node))
                    result.Add(node);
            return result;
        }
    }
}
