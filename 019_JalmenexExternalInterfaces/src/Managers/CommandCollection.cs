/*
 * A list of NCommand objects that records whether CommandManager's deregister methods may remove
 * commands from it; the single-command and sequence constructors always allow that.
 */
using System.Collections.Generic;

using Nevron.UI.WinForm.Controls;


namespace Managers
{
    public sealed class CommandCollection : List<NCommand>
    {
        private readonly bool canDeregister;

        internal bool CanDeregister { get { return canDeregister; } }

        public CommandCollection(bool canDeregister)
        {
            this.canDeregister = canDeregister;
        }

        public CommandCollection(NCommand command)
            : this(true)
        {
            Add(command);
        }

        public CommandCollection(IEnumerable<NCommand> commands)
            : this(true)
        {
            AddRange(commands);
        }
    }
}
