/*
 * Chooses a StorageType from a variable's references, from a retain variable's references or from
 * a retain array's reference bundle. It also fixes the storage type for input, output and remote
 * network variables.
 */
using System.Collections.Generic;
using Jalmenex.ProgrammableRelay.BoundaryObjects;

namespace Jalmenex.ProgrammableRelay.Interfaces;

public interface IDetermineStorageByReferences
{
    StorageType DetermineByVariableReferences(IEnumerable<BaseReferenceToVariableDescriptor> references);
        
    StorageType DetermineByRetainVariableReferences(IEnumerable<BaseReferenceToVariableDescriptor> references);
        
    StorageType DetermineByRetainArrayVariable(ArrayVariableReferencesData arrayReferencesData);
    
    StorageType DetermineForInputNetworkVariable();
    
    StorageType DetermineForOutputNetworkVariable();
    
    StorageType DetermineForRemoteNetworkVariable();
}
