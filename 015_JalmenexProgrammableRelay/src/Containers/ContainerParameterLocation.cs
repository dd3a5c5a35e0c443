/*
 * Value object naming a container parameter by container name and integer parameter id. It gives
 * the base value-object class the name and then the id as its equality attributes, and ToString
 * prints both in brackets.
 */
using System.Collections.Generic;

namespace Jalmenex.ProgrammableRelay.Containers
{
    public sealed class ContainerParameterLocation : General.ValueObject<ContainerParameterLocation>
    {
        public string ContainerName { get; }

        public int ParameterId { get; }

        public ContainerParameterLocation(string containerName, int parameterId)
        {
            ContainerName = containerName;
            ParameterId = parameterId;
        }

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
