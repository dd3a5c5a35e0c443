/*
 * Extends the read-only view with operations that track which controls, screens and transitions
 * bind to variables: adding, initializing and removing binding info, dropping one property's
 * reference, and renaming a variable.
 */
using System;
using System.Collections.Generic;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;

namespace Jalmenex.LibraryGraphDisplay.ExternalVariables;

public interface IVariablesReferencesManager : IReadOnlyVariablesReferencesManager
{
    void AddControlsBindingInfo(IEnumerable<IControl> controls, Guid screenId);

    /// <summary>
    /// Unlike the Add methods, the two Initialize methods return a VariableReferencesData result to
    /// the caller.
    /// </summary>
    VariableReferencesData InitializeControlsBindingInfo(IEnumerable<IControl> controls, Guid screenId);
    
    VariableReferencesData InitializeTransitionsBindingInfo(IEnumerable<ITransitionByVariable> transitions);

    void AddScreensBindingInfo(IEnumerable<IScreenTreeNodeModel> screens);

    void RemoveControlsBindingInfo(IEnumerable<IControl> controls);

    void RemoveScreensBindingInfo(IEnumerable<IScreenTreeNodeModel> screens);

    void RemoveVariableReferenceFromProperty(Guid variableId, IVariableProperty property);

    void ChangeVariableName(Guid variableId, string name);
}
