/*
 * Combines two node specifications so that a description node passes only when both of them accept
 * it. Both specifications are fixed at construction, and neither may be null.
 */
using Jalmenex.DeviceContainersVer2;
using Jalmenex.DeviceContainersVer2.Entities;
using System;

namespace Jalmenex.ContainersVer2Module.DomainLayer
{
    internal class AndSpecification : IDescriptionNodeSpecification
    {
        private readonly IDescriptionNodeSpecification _nodeSpecification1;
        private readonly IDescriptionNodeSpecification _nodeSpecification2;

        public AndSpecification(
            IDescriptionNodeSpecification nodeSpecification1, 
            IDescriptionNodeSpecification nodeSpecification2)
        {
            _nodeSpecification1 = nodeSpecification1 
                ?? throw new ArgumentNullException(nameof(nodeSpecification1));
            _nodeSpecification2 = nodeSpecification2 
                ?? throw new ArgumentNullException(nameof(nodeSpecification2));
        }

        /// <summary>
        /// The &amp;&amp; short-circuits, so the second specification is asked only about nodes the
        /// first one accepts. Any cost or side effect of the second check happens only for those
        /// nodes.
        /// </summary>
        public bool IsSatisfied(DescriptionItem node)
        {
            return _nodeSpecification1.IsSatisfied(node) && _nodeSpecification2.IsSatisfied(node);
        }
    }

}
