/*
 * Converts screen transitions to and from persistence records. Only transitions driven by a
 * variable are handled, and only when the property serializer accepts their variable. Screens are
 * referenced by full name and resolved through a ScreenNamesMapper when loading. Both methods
 * return deferred LINQ queries. Nothing runs until the result is enumerated, so the mapper must
 * already contain every deserialized screen by then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Persistency.Converters;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;

namespace Jalmenex.LibraryGraphDisplay.Persistency.Transitions;

internal class PersistencyTransitionsSerializer
{
    public IEnumerable<PersistenceTransition> Serialize(IEnumerable<IUserGraphicScreen> screens, IPropertySerializer variableConverter)
    {
        // Other transition kinds, and variables the serializer cannot handle, are silently left
        // out of the output.
        var transitionsByVariable = screens
            .SelectMany(s => s.Transitions)
            .OfType<ITransitionByVariable>()
            .Where(t => variableConverter.CanSerialize(t.Variable));
        return transitionsByVariable
            .Select(t =>
            {
                // The cast assumes that the serializer returns a PersistenceVariable for any
                // variable it says it can serialize.
                var variable = (PersistenceVariable)variableConverter.Serialize(t.Variable);
                return new PersistenceTransitionByVariable
                {
                    SourceScreenFullName = t.Source.FullName,
                    TargetScreenFullName = t.Target.FullName,
                    Variable = variable
                };
            });
    }

    public IEnumerable<ITransition> Deserialize(IEnumerable<PersistenceTransition> transitions,
        IPropertySerializer variableConverter, ScreenNamesMapper fullNameToScreen)
    {
        // The filters drop records whose variable cannot be deserialized or whose source or target
        // name the mapper does not know.
        return transitions
            .OfType<PersistenceTransitionByVariable>()
            .Where(t => variableConverter.CanDeserialize(t.Variable))
            .Where(t => fullNameToScreen.HasScreenWithFullName(t.SourceScreenFullName))
            .Where(t => fullNameToScreen.HasScreenWithFullName(t.TargetScreenFullName))
            .Select(t =>
            {
                try
                {
                    return new TransitionByVariable(
                        (IVariable)variableConverter.Deserialize(t.Variable, fullNameToScreen, null)!,
                        fullNameToScreen.GetUserScreenByFullName(t.SourceScreenFullName),
                        fullNameToScreen.GetUserScreenByFullName(t.TargetScreenFullName));
                }
                catch (InvalidOperationException)
                {
                    // A screen that is found but is not a user screen, or any other
                    // InvalidOperationException during construction, drops just this transition.
                    // The null is removed by the following Where.
                    return null;
                }
            })
            .Where(t => t != null);
    }
}
