/*
 * Copies user screen nodes from the tree to the clipboard. The selected screens are serialized
 * together into one value and stored under the CopyScreensFormat key, which is where the paste
 * command looks for them. The command is enabled only when every selected node is a user screen,
 * and the single-node Execute goes through the collection overload.
 */
using Jalmenex.LibraryGraphDisplay.Persistency;
using Jalmenex.LibraryGraphDisplay.Tree.Models;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Clipboard;

namespace Jalmenex.LibraryGraphDisplay.Tree.Commands
{
    internal class CopyNodeCommand : BaseCommand
    {
        private readonly IPersistencyModelSerializer _serializer;
        private readonly IClipboardTool _clipboardTool;

        public CopyNodeCommand(IPersistencyModelSerializer serializer, IClipboardTool clipboardTool) :
            base(Properties.Resources.Copy, Properties.Resources.Copy, null)
        {
            _serializer = serializer;
            _clipboardTool = clipboardTool;
        }

        public override bool CanExecute(ITreeNode node) => node is UserScreenNode;
        public override bool CanExecute(IEnumerable<ITreeNode> nodes) => nodes.All(s => s is UserScreenNode);

        public override void Execute(ITreeNode target)
        {
            // The single node is turned into a one-element sequence, so both overloads share the
            // serialize-and-store path.
            Execute(target.ToEnumerable());
        }

        public override void Execute(IEnumerable<ITreeNode> nodes)
        {
            if (nodes.All(m => m is UserScreenNode))
            {
                var copySerializedModel = _serializer.Serialize(nodes.Cast<UserScreenNode>());
                _clipboardTool.SetData(CopyScreensFormat, copySerializedModel);
            }
        }
    }
}
