/*
 * Chains context menu command sources: each factory adds its own commands and then those of the
 * next factory. The final array therefore follows the chain from head to tail.
 */
using Nevron.Dom;
using Nevron.UI.WinForm.Controls;
using System.Collections.Generic;

namespace Jalmenex.Visualization.Factories
{
    internal abstract class ContextCommandsFactory
    {
        private readonly ContextCommandsFactory nextFactory;
        protected ContextCommandsFactory(ContextCommandsFactory nextFactory)
        {
            this.nextFactory = nextFactory;
        }
        protected abstract IEnumerable<NCommand> GetContextCommands(INElement element);
        /// <summary>
        /// Recurses down the chain; the last factory has a null nextFactory and ends it.
        /// </summary>
        internal NCommand[] GetCommands(INElement element)
        {
            List<NCommand> commands = new List<NCommand>(GetContextCommands(element));
            if (nextFactory != null)
            {
                commands.AddRange(nextFactory.GetCommands(element));
            }

            return commands.ToArray();
        }
    }
}
