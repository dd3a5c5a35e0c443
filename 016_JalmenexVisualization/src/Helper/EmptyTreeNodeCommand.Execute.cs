using Jalmenex.General.Interfaces;

namespace Jalmenex.Visualization.Helper
{
    internal sealed partial class EmptyTreeNodeCommand
    {
        /// <summary>
        /// Does nothing: the command of nodes that have none.
        /// </summary>
        public void Execute(Func<IEnumerable<ITreeNodeDescription>> getTargets)
        {
        }
    }
}
