/*
 * Immutable bundle of an array type, the references to the whole array, and per-element reference
 * lists keyed by Guid. IDetermineStorageByReferences.DetermineByRetainArrayVariable takes this
 * bundle as its input.
 */
using System;
using System.Collections.Generic;
using Jalmenex.ProgrammableRelay.Structures;

namespace Jalmenex.ProgrammableRelay.BoundaryObjects
{
    public sealed class ArrayVariableReferencesData
    {
        public ArrayVariableReferencesData(ArrayType arrayType, 
            IReadOnlyList<BaseReferenceToVariableDescriptor> arrayReferences, 
            IReadOnlyDictionary<Guid, IReadOnlyList<BaseReferenceToVariableDescriptor>> elementReferences)
        {
            // A null argument throws NullReferenceException with the parameter name as its
            // message, so none of the three properties can be null after construction.
            ArrayType = arrayType ?? throw new NullReferenceException(nameof(arrayType));
            ArrayReferences = arrayReferences ?? throw new NullReferenceException(nameof(arrayReferences));
            ElementReferences = elementReferences ?? throw new NullReferenceException(nameof(elementReferences));
        }

        public ArrayType ArrayType { get; }
        
        public IReadOnlyList<BaseReferenceToVariableDescriptor> ArrayReferences { get; }

        public IReadOnlyDictionary<Guid, IReadOnlyList<BaseReferenceToVariableDescriptor>> ElementReferences { get; }
    }
}
