// Stand-in for GongSolutions.Wpf.DragDrop: the IDropTarget type that part 002's UserScreenEditorViewModel
// exposes, and the Utilities namespace that one file imports. No member of either is called.
namespace GongSolutions.Wpf.DragDrop
{
    public interface IDropTarget
    {
    }
}

namespace GongSolutions.Wpf.DragDrop.Utilities
{
    internal static class NamespaceAnchor
    {
    }
}
