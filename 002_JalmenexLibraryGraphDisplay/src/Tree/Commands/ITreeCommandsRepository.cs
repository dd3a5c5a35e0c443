/*
 * Holds tree node commands. Eight fixed properties cover copy, paste, add screen, add group,
 * delete, open editor, open transitions editor and open styles editor, and a command can also be
 * looked up by its Guid.
 */
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.Tree.Commands
{
    public interface ITreeCommandsRepository
    {
        ITreeNodeCommand GetCommandById(Guid id);

        ITreeNodeCommand CopyNodeCommand { get; }

        ITreeNodeCommand PasteNodeCommand { get; }

        ITreeNodeCommand AddScreenCommand { get; }

        ITreeNodeCommand AddGroupCommand { get; }

        ITreeNodeCommand DeleteNodeCommand { get; }

        ITreeNodeCommand OpenEditorCommand { get; }

        ITreeNodeCommand OpenScreensTransitionsEditorCommand { get; }

        ITreeNodeCommand OpenVisualizationStylesEditorCommand { get; }
    }
}
