/*
 * Keeps a single snapshot: Save captures an element tree and replaces any earlier snapshot, and
 * Restore rolls it back, doing nothing before any non-null Save.
 */
namespace Jalmenex.ExternalInterfaces
{
    public sealed class StatesBehavior
    {
        private StateCommand command;
        public void Save(IElementState element)
        {
            if (element == null)
                return;

            this.command = new StateCommand(element);
            this.command.Execute();
        }

        public void Restore()
        {
            if (this.command == null)
                return;

            this.command.UnExecute();
        }

    }
}
