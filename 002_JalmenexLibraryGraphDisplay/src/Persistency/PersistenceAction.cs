/*
 * Serializable records for actions, enum values and variable-driven lists. Each action keeps its
 * action type. Screen actions name a target and a source screen by full name, and variable actions
 * carry one variable. An enum value is kept as an int plus its type name. Dynamic color and string
 * groups map a variable's value to a color or a text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    [Serializable]
    internal abstract class PersistenceAction
    {
        public ActionType Type { get; set; }
    }

    [Serializable]
    internal class PersistanceScreenAction : PersistenceAction
    {
        public string ScreenFullName { get; set; }

        public string SourceScreenFullName { get; set; }
    }

    [Serializable]
    internal class PersistanceVariableAction : PersistenceAction
    {
        public PersistenceVariable Variable { get; set; }
    }

    [Serializable]
    internal class PersistenceEnum
    {
        public int Value { get; set; }
        public string EnumType { get; set; }
    }


    [Serializable]
    internal class PersistenceActionGroup
    {
        private readonly PersistenceAction[] _actions;

        public PersistenceActionGroup(
            IEnumerable<PersistenceAction> actions)
        {
            // A null input becomes an empty array. The input is copied, so later changes to the
            // source sequence do not reach the group.
            _actions = actions?.ToArray() ?? new PersistenceAction[] { };
        }

        public IEnumerable<PersistenceAction> Actions
        {
            get { return _actions; }
        }
    }

    [Serializable]
    internal class PersistenceDynamicColor
    {
        /// <summary>
        /// Each entry ties one variable value to the color shown when the variable holds it.
        /// </summary>
        public uint VariableValue { get; set; }
        public long Color { get; set; }
    }

    [Serializable]
    internal class PersistenceDynamicColorGroup
    {
        public PersistenceDynamicColor[] Colors { get; set; }
    }

    [Serializable]
    internal class PersistenceDynamicString
    {
        public uint VariableValue { get; set; }
        /// <summary>
        /// The text shown when the variable holds VariableValue.
        /// </summary>
        public string Value { get; set; }
    }

    [Serializable]
    internal class PersistenceDynamicStringGroup
    {
        public PersistenceDynamicString[] Strings { get; set; }
    }
}
