/*
 * Describes one context menu entry with a header, an optional command, an icon path and child
 * entries, so nested menus form a tree through Items.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Jalmenex.LibraryGraphDisplay.Models
{
    public class ContextMenuItemModel
    {
        public string Header { get; set; }

        public ICommand Command { get; set; }

        public string IconPath { get; set; }

        public IEnumerable<ContextMenuItemModel> Items { get; set; }

        public ContextMenuItemModel(string header, ICommand command = null, string iconPath = null, IEnumerable<ContextMenuItemModel> items = null)
        {
            Header = header;
            Command = command;
            IconPath = iconPath;
            // Items is non-null right after construction even when no children are passed, though
            // its setter can still assign null later.
            Items = items ?? Enumerable.Empty<ContextMenuItemModel>();
        }
    }
}
