/*
 * Copies selected user screens to the clipboard. The injected IPersistencyModelSerializer
 * serializes the screens to JSON, and the result is stored under the CopyScreensFormat clipboard
 * format defined in BaseCommand.
 */
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Clipboard;
using Jalmenex.LibraryGraphDisplay.Persistency;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.Tree.Models;

namespace Jalmenex.LibraryGraphDisplay.Tree.Commands
{
  /// <summary>
  ///   Команда "Копировать" для дерева экранов
  /// </summary>
  internal class CopyNodeCommand : BaseCommand
  {
    private readonly IPersistencyModelSerializer _serializer;
    private readonly IClipboardTool _clipboardTool;

    public CopyNodeCommand(
      IPersistencyModelSerializer serializer,
      IClipboardTool clipboardTool) : base(Resources.Copy, Resources.Copy, null)
    {
      _serializer = serializer;
      _clipboardTool = clipboardTool;
    }

    public override bool CanExecute(ITreeNode? node)
    {
      return node is UserScreenNode;
    }

    public override bool CanExecute(IEnumerable<ITreeNode> nodes)
    {
      return nodes.All(s => s is UserScreenNode);
    }

    public override void Execute(ITreeNode? target)
    {
      // A single node goes through the sequence overload, so both paths share the type check and
      // the serialization.
      Execute(target.ToEnumerable());
    }

    public override void Execute(IEnumerable<ITreeNode> nodes)
    {
      // A mixed selection copies nothing and leaves the clipboard unchanged. An empty selection
      // passes this check and serializes an empty sequence.
      if (!nodes.All(m => m is UserScreenNode))
      {
        return;
      }

      string json = _serializer.Serialize(nodes.Cast<UserScreenNode>());
      _clipboardTool.SetData(CopyScreensFormat, json);
    }
  }
}
