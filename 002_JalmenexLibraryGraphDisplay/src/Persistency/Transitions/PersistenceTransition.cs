/*
 * Defines stored transition records and converts only the variable-driven transitions. Serialize
 * gathers every ITransitionByVariable from all screens and keeps those whose variable the
 * converter can serialize. Deserialize keeps records whose variable can be deserialized and whose
 * source and target names both resolve. Both methods return deferred LINQ queries, so the
 * converter and mapper calls run only when the result is enumerated and run again on each
 * enumeration. Each enumeration of Deserialize's result therefore builds new TransitionByVariable
 * objects.
 */
using Jalmenex.LibraryGraphDisplay.DeviceActions;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.Persistency.Converters;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;

namespace Jalmenex.LibraryGraphDisplay.Persistency.Transitions
{
    [Serializable]
    public class PersistenceTransition
    {
        public string SourceScreenFullName { get; set; }
        public string TargetScreenFullName { get; set; }
    }

    [Serializable]
    public class PersistenceTransitionByVariable : PersistenceTransition
    {
        public PersistenceVariable Variable { get; set; }
    }

    internal class PersistencyTransitionsSerializer
    {
        public IEnumerable<PersistenceTransition> Serialize(IEnumerable<IUserGraphicScreen> screens, IPropertySerializer variableConverter)
        {
            // Any other transition kind on a screen is left out of the saved data.
            var variableTransitions = screens.SelectMany(s => s.Transitions).OfType<ITransitionByVariable>();

            IEnumerable<PersistenceTransitionByVariable> variableTransitionsPersist = variableTransitions.Where(t => variableConverter.CanSerialize(t.Variable))
                .Select(t =>
                {
                    // The cast requires the converter to return a PersistenceVariable for a
                    // variable, or an InvalidCastException is thrown when the query runs.
                    PersistenceVariable persistenceVariable = (PersistenceVariable)variableConverter.Serialize(t.Variable);
                    return new PersistenceTransitionByVariable
                    {
                        SourceScreenFullName = t.Source.FullName,
                        TargetScreenFullName = t.Target.FullName,
                        Variable = persistenceVariable
                    };
                });

            return variableTransitionsPersist;
        }

        public IEnumerable<ITransition> Deserialize(IEnumerable<PersistenceTransition> transitions, IPropertySerializer variableConverter, ScreenNamesMapper fullNameToScreen)
        {
            // Plain PersistenceTransition records are skipped by OfType, so only by-variable
            // records can come back.
            return transitions.OfType<PersistenceTransitionByVariable>().Where(t => variableConverter.CanDeserialize(t.Variable))
                .Where(t => fullNameToScreen.HasScreenWithFullName(t.SourceScreenFullName))
                .Where(t => fullNameToScreen.HasScreenWithFullName(t.TargetScreenFullName))
                .Select(t =>
                {
                    try
                    {
                        // The variable converter is called without a visualization root, so the
                        // default of null is used.
                        return new TransitionByVariable((IVariable)variableConverter.Deserialize(t.Variable, fullNameToScreen),
                            fullNameToScreen.GetUserScreenByFullName(t.SourceScreenFullName),
                            fullNameToScreen.GetUserScreenByFullName(t.TargetScreenFullName));
                    }
                    catch (InvalidOperationException)
                    {
                        // An InvalidOperationException, such as a screen that is not a user
                        // screen, drops only this transition. The null is filtered out by the
                        // final Where.
                        return null;
                    }
                })
                .Where(t => t != null);
        }
    }
}
