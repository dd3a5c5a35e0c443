/*
 * Converts an editor row into a variable-triggered transition from the given source screen to the
 * target screen looked up by full name. It returns null for rows lacking a screen or a variable,
 * so callers can filter them out.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;

namespace Jalmenex.LibraryGraphDisplay.ScreensTransitions.Editor
{
    internal static class TransitionViewModelExtensions
    {
        public static ITransition? ToModel(this TransitionViewModel vm, IVisualizationRoot visualizationRoot, IUserGraphicScreen source)
        {
            if (vm.Screen == null || vm.Variable == EmptyVariable.Instance)
            {
                return null;
            }
            return new TransitionByVariable(vm.Variable!, source, visualizationRoot.GetScreenByFullName(vm.Screen));
        }
    }
}
