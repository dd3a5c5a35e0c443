using System.Collections.Generic;
using System.Linq;
using Nevron.Diagram;

namespace Jalmenex.ExternalInterfaces.History
{
    /// <summary>
    /// A named group of history commands on one document, undone and redone as one step.
    /// </summary>
    public sealed class GroupAction : IGroupHistoryCommand
    {
        private readonly List<IHistoryCommand> _commands = new List<IHistoryCommand>();

        public GroupAction(string name, NDocument document)
        {
            Name = name;
            Document = document;
        }

        public string Name { get; }

        public NDocument Document { get; }

        public int GetCountCommands() => _commands.Count;

        public void AddCommand(IHistoryCommand command) => _commands.Add(command);

        public bool Execute()
        {
            // All stops at the first command that returns false. Later commands are not run and
            // earlier ones are not undone. Views are refreshed either way.
            var result = _commands.All(command => command.Execute());
            Document?.SmartRefreshAllViews();
            return result;
        }

        public bool UnExecute()
        {
            // The last command added is undone first, and undo stops at the first failure.
            var result = Enumerable.Reverse(_commands).All(command => command.UnExecute());
            Document?.SmartRefreshAllViews();
            return result;
        }
    }
}
