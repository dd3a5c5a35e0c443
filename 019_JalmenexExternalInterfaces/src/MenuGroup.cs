/*
 * Keeps a flat list of commands, taken either from a command array or from the commands of several
 * contexts, and stores it in the Tag of an owning command or context so GetGroup can find it
 * later. The two reset methods walk that list and uncheck every checked command.
 * ResetCommandsWithClick does this by clicking each one so its click handlers run, and
 * ResetCommands only clears Checked without raising clicks.
 */
using System;
using System.Collections.Generic;
using Nevron.UI.WinForm.Controls;
namespace Jalmenex.ExternalInterfaces
{
    public class MenuGroup
    {
        private List<NCommand> list = new List<NCommand>();
        public MenuGroup(NCommandContext[] contexts)
        {
            Array.ForEach(contexts, delegate(NCommandContext item)
            {
                // Commands from each context are appended in array order, so a command returned by
                // two contexts appears twice.
                list.AddRange(item.GetCommands());
            });
        }
        public MenuGroup(NCommand[] commands)
        {
            list.AddRange(commands);
        }
        public static void Create(NCommand command, NCommand[] linkCommands)
        {
            // Replaces whatever the command's Tag held before.
            command.Properties.Tag = new MenuGroup(linkCommands);
        }
        public static void Create(NCommandContext context, NCommandContext[] contexts)
        {
            context.Properties.Tag = new MenuGroup(contexts);
        }
        public static MenuGroup GetGroup(NCommand command)
        {
            // Returns null when the Tag is empty or holds anything other than a MenuGroup.
            return command.Properties.Tag as MenuGroup;
        }
        public static MenuGroup GetGroup(NCommandContext context)
        {
            return context.Properties.Tag as MenuGroup;
        }
        public void ResetCommandsWithClick()
        {
            list.ForEach(delegate(NCommand command)
            {
                if (command.Checked)
                {
                    command.PerformClick();
                }
            });
        }
        public void ResetCommands()
        {
            list.ForEach(delegate(NCommand command)
            {
                if (command.Checked)
                {
                    command.Checked = false;
                }
            });
        }
    }
}
