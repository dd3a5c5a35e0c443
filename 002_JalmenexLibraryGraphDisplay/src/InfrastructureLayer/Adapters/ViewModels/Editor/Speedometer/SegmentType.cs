/*
 * Lists speedometer segment kinds, with implicit values 0 through 4 and Default as 0.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor.Speedometer
{
    public enum SegmentType
    {
        Default,

        LoLo,

        Low,

        High,

        HiHi,
    }
}
