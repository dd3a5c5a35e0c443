/*
 * Builds a tree of commands that mirrors an element and its reference elements, so the whole tree
 * can save state into stacks and later restore it. Execute saves the children first and then the
 * element; UnExecute restores the element first and then the children.
 */
using System.Collections.Generic;

namespace Jalmenex.ExternalInterfaces
{
    public sealed class StateCommand
    {
        private IElementState element;
        private Stack<object> values;
        private Stack<StateCommand> commands;

        public StateCommand(IElementState element)
        {
            this.element = element;
            this.values = new Stack<object>();
            this.commands = new Stack<StateCommand>();

            foreach (IElementState r in element.GetReferenceElements())
            {
                this.commands.Push(new StateCommand(r));
            }
        }

        public void Execute()
        {
            // A Stack enumerates from the top, so the children run in the reverse of the order
            // GetReferenceElements returned them.
            foreach (StateCommand command in this.commands)
            {
                command.Execute();
            }

            this.element.GetState(this.values);
        }

        public void UnExecute()
        {
            // SetState receives the stack that GetState was given in Execute.
            this.element.SetState(this.values);

            foreach (StateCommand command in this.commands)
            {
                command.UnExecute();
            }
        }
    }
}
