/*
 * Copies the selected tree nodes to the clipboard as serialized bytes under a custom format name.
 * The selection is mapped to tree node models: if all are groups they go under the Groups format,
 * and if all are screens they go under the Screens format. A mixed selection copies nothing. The
 * single-target Execute wraps its target in a one-item list and takes the same path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalmenex.General.Interfaces;
using Jalmenex.LibraryGraphDisplay.Models.Tree;
using Jalmenex.LibraryGraphDisplay.Persistency;
using Jalmenex.LibraryGraphDisplay.ViewModels.Tree;

namespace Jalmenex.LibraryGraphDisplay.TreeCommands
{
    using System.Windows.Forms;

    class CopyMultipleCommand : BaseNodeCommand
    {
        private readonly PersistencyModelSerializer _serializer;

        public CopyMultipleCommand(PersistencyModelSerializer serializer)
        {
            _serializer = serializer ?? throw new ArgumentNullException(nameof(serializer));
        }


        public override void Execute(Func<IEnumerable<ITreeNodeDescription>> getTargets)
        {
            var targets = getTargets().OfType<BaseTreeNodeViewModel>().Select(vm => vm.TreeNodeModel);

            // All is true for an empty sequence, so an empty selection is serialized as an empty
            // list of groups.
            if (targets.All(m => m is GroupModel))
            {
                Stream streamGroups = _serializer.Serialize(targets.Cast<GroupModel>());
                Clipboard.SetData("Jalmenex.LibraryGraphDisplay.Groups", ToClipboardData(streamGroups));
            }
            else if (targets.All(m => m is ScreenTreeNodeModel))
            {
                Stream streamScreens = _serializer.Serialize(targets.Cast<ScreenTreeNodeModel>());
                Clipboard.SetData("Jalmenex.LibraryGraphDisplay.Screens", ToClipboardData(streamScreens));
            }

        }

        public override void Execute(ITreeNodeDescription target)
        {
            Func<IEnumerable<ITreeNodeDescription>> func = () => new List<ITreeNodeDescription>() { target };
            Execute(func);
        }


        private byte[] ToClipboardData(Stream stream)
        {
            MemoryStream ms = new MemoryStream();
            // CopyTo reads from the stream's current position to its end.
            stream.CopyTo(ms);
            return ms.ToArray();
        }
    }

}
