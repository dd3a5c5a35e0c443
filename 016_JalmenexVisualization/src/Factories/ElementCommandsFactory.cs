/*
 * Adds the element's own context menu commands when it is a BaseElement and yields none for other
 * elements. The base class then appends the commands of the rest of the chain.
 */
using Nevron.Dom;
using Nevron.UI.WinForm.Controls;
using System.Collections.Generic;

namespace Jalmenex.Visualization.Factories
{
    internal sealed class ElementCommandsFactory : ContextCommandsFactory
    {
        public ElementCommandsFactory(ContextCommandsFactory nextFactory = null) : base(nextFactory)
        {
        }

        protected override IEnumerable<NCommand> GetContextCommands(INElement element)
        {
            if (element is not BaseElement baseElement)
                yield break;

            foreach (NCommand command in baseElement.GetContextMenuCommands())
            {
                yield return command;
            }
        }
    }
}
