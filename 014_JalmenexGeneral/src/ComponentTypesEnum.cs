/*
 * Kinds of component a description can report, starting with Any at zero.
 */
namespace Jalmenex.General
{
    public enum ComponentTypesEnum
    {
        Any,
        Macro,
        Device,
        StFunction,
        StFunctionBlock,
        VisualizationStyleType,
    }
}
