/*
 * Declares operations for copying selected screen nodes and pasting them under a group node of a
 * visualization tree.
 */
using System.Collections.Generic;

namespace Jalmenex.General.Interfaces
{
    public interface IScreenCopyPasteService
    {
        void Copy(IEnumerable<ITreeNodeDescription> selectedScreens);
        void PasteToGroup(ITreeNodeDescription groupNode, IVisualizationTree visualizationTree);
        bool CanPaste();
        /// <summary>
        /// Picks a paste target group from the current selection.
        /// </summary>
        ITreeNodeDescription SelectGroupForPaste(IEnumerable<ITreeNodeDescription> selected);
    }
}
