/*
 * Defines the host-side contract for variables: notifications when property paths change and when
 * variable-to-property bindings are added, removed, switched between read-only and writable, or
 * restored, plus lookup by id and interactive selection of one or several variables filtered by
 * allowed types.
 */
using System;
using System.Collections.Generic;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;

namespace Jalmenex.LibraryGraphDisplay.ExternalVariables;

public interface IHostVariableManager
{
    void PathToPropertyChanged(Guid property, string newPath);
    void VariableReferenceAddedToProperty(Guid variable, Guid property, string pathToProperty, bool isReadOnly);
    void VariableReferenceRemovedFromProperty(Guid variable, Guid property);
    void VariableReferenceBindingTypeChanged(Guid variableId, Guid propertyId, bool isReadOnly);
    void VariableReferncesRestored(VariableReferencesData variableReferencesData);

    /// <summary>
    /// Nullable result: callers must handle an id that yields no variable.
    /// </summary>
    IVariable? GetVariable(Guid id);
    IVariable? SelectVariable(IEnumerable<VariableType> allowedTypes, IVariable? current);
    IEnumerable<IVariable> SelectVariables(IEnumerable<VariableType> allowedTypes, IVariable? current);
}
