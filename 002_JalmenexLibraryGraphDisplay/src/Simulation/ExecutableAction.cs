/*
 * Turns one action group, paired with the event that triggered it, into an ActionResult: an
 * optional target screen plus a list of variable ids, each with a function that maps the
 * variable's current value to its new one. Excecute walks the group's actions in order, and Reset
 * builds the release counterpart for a Pressed event. SelectFunction is the only place where the
 * action type and event pick that function, and every function it returns yields the boxed int 1
 * or 0, not a bool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DeviceActions;

namespace Jalmenex.LibraryGraphDisplay.Simulation
{
    public sealed class ExecutableAction
    {
        private readonly IActionGroup _group;
        private readonly ActionEvent _eventType;

        public ExecutableAction(IActionGroup group, ActionEvent eventType)
        {
            _group = group;
            _eventType = eventType;
        }

        public ActionResult Excecute()
        {
            // The actions are materialized once so that Count can presize the list and the loop
            // works on a fixed list.
            var actions = _group.Actions.ToList();

            Guid? screenTransition = null;
            List<(Guid Target, Func<object, object> Function)> changedVariables = new(actions.Count);

            foreach (var action in actions)
            {
                switch (action)
                {
                    case DeviceActionWithScreenTransition screenAction:
                        // Each screen-transition action overwrites the previous target, so when a
                        // group holds several, the last one wins.
                        screenTransition = screenAction.TargetId;
                        break;

                    case DeviceActionWithVariable variableAction:
                        // The function is chosen here, so a LongPressed action under a Short or
                        // Long event throws now rather than when the change is applied.
                        changedVariables.Add((variableAction.TargetId, SelectFunction(action.Type, _eventType)));
                        break;

                    default:
                        throw new NotImplementedException(action.GetType().Name);
                }
            }

            return new ActionResult(screenTransition, changedVariables);
        }

        public ActionResult Reset()
        {
            // Only a Pressed group has something to undo; every other event returns the shared
            // empty result.
            if (_eventType != ActionEvent.Pressed)
            {
                return ActionResult.EmptyResult;
            }

            var changedVariables = _group.Actions
                .ToList().OfType<DeviceActionWithVariable>()
                .Select(a => (a.TargetId, SelectFunction(ActionType.LongPressed, ActionEvent.UnPressed)))
                .ToList();

            return new ActionResult(null, changedVariables);
        }

        public class ActionResult
        {
            internal ActionResult(
                Guid? transitionToScreen,
                IEnumerable<(Guid Target, Func<object, object> Function)> variablesChanges)
            {
                TransitionToScreen = transitionToScreen;
                VariablesChanges = variablesChanges;
            }

            public Guid? TransitionToScreen { get; }

            public IEnumerable<(Guid variableId, Func<object, object> change)> VariablesChanges { get; }

            public static ActionResult EmptyResult { get; } =
                new(null, Enumerable.Empty<(Guid, Func<object, object>)>());
        }

        public enum ActionEvent
        {
            Short,
            Long,
            Pressed,
            UnPressed
        }

        private static Func<object, object> SelectFunction(ActionType type, ActionEvent eventType)
        {
            static object ToTrue(object b) => 1;
            static object ToFalse(object c) => 0;
            // Convert.ToBoolean treats any non-zero number as true, so a current value of 1
            // becomes 0 and 0 becomes 1.
            static object Invert(object current) => Convert.ToBoolean(current) ? 0 : 1;

            return type switch
            {
                ActionType.Default => throw new NotSupportedException(),

                ActionType.ShortPressed => ToTrue,

                ActionType.ShortPressedNegative => ToFalse,

                ActionType.ShortPressedContrary => Invert,

                ActionType.LongPressed => eventType switch
                {
                    ActionEvent.Pressed => ToTrue,
                    ActionEvent.UnPressed => ToFalse,
                    _ => throw new NotImplementedException(type.ToString())
                },

                _ => throw new NotImplementedException(type.ToString()),
            };
        }
    }
}
