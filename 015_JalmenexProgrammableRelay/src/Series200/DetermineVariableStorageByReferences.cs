/*
 * Maps variable references to a Series 200 storage type. Ordinary variables go to Public storage
 * if any of their references is external, and to Temporal storage otherwise. Retain, network
 * input, network output and remote variables get fixed types whatever arguments are passed.
 */
using System.Collections.Generic;
using System.Linq;
using Jalmenex.ProgrammableRelay.BoundaryObjects;
using Jalmenex.ProgrammableRelay.Interfaces;

namespace Jalmenex.ProgrammableRelay.Series200
{
    public sealed class DetermineVariableStorageByReferences : IDetermineStorageByReferences
    {
        /// <inheritdoc />
        public StorageType DetermineByVariableReferences(IEnumerable<BaseReferenceToVariableDescriptor> references)
        {
            // Any stops at the first external reference; an empty sequence yields false and so
            // Temporal.
            var isExternal = references.Any(item => item.IsExternal());

            return isExternal ? StorageType.Public : StorageType.Temporal;
        }

        /// <inheritdoc />
        public StorageType DetermineByRetainVariableReferences(IEnumerable<BaseReferenceToVariableDescriptor> references)
            => StorageType.Retain;

        /// <inheritdoc />
        public StorageType DetermineByRetainArrayVariable(ArrayVariableReferencesData arrayReferencesData) => StorageType.Retain;

        /// <inheritdoc />
        public StorageType DetermineForInputNetworkVariable() => StorageType.NetInput;

        /// <inheritdoc />
        public StorageType DetermineForOutputNetworkVariable() => StorageType.NetOutput;

        /// <inheritdoc />
        public StorageType DetermineForRemoteNetworkVariable() => StorageType.Public;
    }
}
