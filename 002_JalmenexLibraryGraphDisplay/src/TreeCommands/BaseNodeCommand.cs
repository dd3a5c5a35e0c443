/*
 * Base for tree node commands, where subclasses implement Execute for one target. The selection
 * overload by default runs that Execute on the first tree node view model in the selection, or on
 * null when there is none. GenerateNameNode supplies the next numbered name for a new child.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.General.Interfaces;
using Jalmenex.LibraryGraphDisplay.ViewModels.Tree;

namespace Jalmenex.LibraryGraphDisplay.TreeCommands
{
    public abstract class BaseNodeCommand : ITreeNodeCommand
    {


        public abstract void Execute(ITreeNodeDescription target);
        

        protected BaseNodeCommand()
        {
        }

        internal static string GenerateNameNode(ITreeNodeDescription node)
        {
            var prefix = (node as FolderNodeViewModel)?.ChildrenPrefix ?? "_";

            var folderNames = node.Children?.Select(c => c.Text).Where(c => c.StartsWith(prefix)).Select(c => c.Replace(prefix, ""));
            var numbers = new List<int>();
            foreach (var name in folderNames ?? Enumerable.Empty<string>())
            {
                int integer;
                if (int.TryParse(name, out integer))
                {
                    numbers.Add(integer);
                }
            }

            // With prefix _ and children _1, _3 and _x, the numbers are 1 and 3 and the result is
            // _4, and when no child matches the result is _1.
            int num = numbers.Count > 0 ? numbers.Max() : 0;
            ++num;
            return prefix + num;
        }

        public virtual void Execute(Func<IEnumerable<ITreeNodeDescription>> getTargets)
        {
            Execute(getTargets().OfType<BaseTreeNodeViewModel>().FirstOrDefault());
        }
    }
}
