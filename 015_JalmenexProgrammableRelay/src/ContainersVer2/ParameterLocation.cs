/*
 * Value object naming a parameter by container name and integer id; equality goes through
 * ValueObject using both parts.
 */
using System.Collections.Generic;
using Jalmenex.General;

namespace Jalmenex.ProgrammableRelay.ContainersVer2
{
    public sealed class ParameterLocation : ValueObject<ParameterLocation>
    {
        public string ContainerName { get; }

        public int ParameterId { get; }

        public ParameterLocation(string containerName, int parameterId)
        {
            ContainerName = containerName;
            ParameterId = parameterId;
        }

        /// <summary>
        /// These two values define equality, so two locations are equal only if both the name and
        /// the id match.
        /// </summary>
        protected override IEnumerable<object> GetEqualityAttributes()
        {
            yield return ContainerName;
            yield return ParameterId;
        }

        public override string ToString()
        {
            return $"[ContainerName={ContainerName}, ParameterId={ParameterId}]";
        }
    }
}
