/*
 * Wraps a delegate as an ICommand whose Execute calls it, and exposes one shared EmptyCommand
 * instance through Empty.
 */
using System;

namespace Jalmenex.ExternalInterfaces
{
    public sealed class ActionCommand : ICommand
    {
        private readonly Action _action;
        private static readonly ICommand empty = new EmptyCommand();

        public static ICommand Empty { get { return empty; } }

        public ActionCommand(Action action)
        {
            _action = action;
        }

        public void Execute()
        {
            _action();
        }

    }
}
