/*
 * Chooses the storage for Ver2 variables. Plain and network variables always get temporal storage.
 * Retain variables and arrays keep Retain unless some reference from outside the program can write
 * them. A reference counts as an external write when it is external and its action is ReadWrite or
 * WriteOnly.
 */
using System.Collections.Generic;
using System.Linq;
using Jalmenex.ProgrammableRelay.BoundaryObjects;
using Jalmenex.ProgrammableRelay.Interfaces;

namespace Jalmenex.ProgrammableRelay.ContainersVer2
{
    public sealed class DetermineVariableStorageByReferences : IDetermineStorageByReferences
    {
        /// <summary>
        /// References are ignored; every non-retain variable is temporal.
        /// </summary>
        public StorageType DetermineByVariableReferences(IEnumerable<BaseReferenceToVariableDescriptor> references)
        {
            return StorageType.Temporal;
        }

        public StorageType DetermineByRetainVariableReferences(IEnumerable<BaseReferenceToVariableDescriptor> references)
        {
            // One external writing reference is enough to give up Retain; an empty sequence keeps
            // Retain.
            return references.Any(IsExternalWriteReference)
                ? StorageType.Temporal
                : StorageType.Retain;
        }

        public StorageType DetermineByRetainArrayVariable(ArrayVariableReferencesData arrayReferencesData)
        {
            // Temporal if the whole array has an external writing reference, or if every listed
            // element has one and either all elements are listed or the array has no references of
            // its own. E.g. a 4-element array with 3 listed elements, all externally written, plus
            // one read-only whole-array reference stays Retain. With no element references and no
            // array references at all, All is vacuously true and the result is Temporal.
            var hasAccessForWriteFromOusideProgram =
                (AreAllElementWithExternalWriteReferences() &&
                (DoAllElementsHaveReferences() || IsArrayWithNoReferences())) ||
                IsArrayWithExternalWriteReferences();

            return hasAccessForWriteFromOusideProgram
                ? StorageType.Temporal
                : StorageType.Retain;

            bool AreAllElementWithExternalWriteReferences()
            {
                return arrayReferencesData.ElementReferences.Values.All(references =>
                    references.Any(IsExternalWriteReference));
            }

            bool DoAllElementsHaveReferences()
            {
                return arrayReferencesData.ArrayType.GetLength() == arrayReferencesData.ElementReferences.Count;
            }

            bool IsArrayWithNoReferences()
            {
                return arrayReferencesData.ArrayReferences.Count == 0;
            }

            bool IsArrayWithExternalWriteReferences()
            {
                return arrayReferencesData.ArrayReferences.Any(IsExternalWriteReference);
            }
        }

        public StorageType DetermineForInputNetworkVariable()
        {
            return StorageType.Temporal;
        }

        public StorageType DetermineForOutputNetworkVariable()
        {
            return StorageType.Temporal;
        }

        public StorageType DetermineForRemoteNetworkVariable()
        {
            return StorageType.Temporal;
        }

        private static bool IsExternalWriteReference(BaseReferenceToVariableDescriptor reference)
        {
            // Internal references never count, whatever their action.
            if (reference.IsExternal())
            {
                switch (reference.ReferenceAction)
                {
                    case ReferenceAction.ReadWrite:
                    case ReferenceAction.WriteOnly:
                        return true;
                }
            }
            return false;
        }
    }
}
