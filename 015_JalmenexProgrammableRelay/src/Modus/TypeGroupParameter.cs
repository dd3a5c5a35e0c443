/*
 * Defines three named options, each tagged with a human-readable Description attribute for
 * display.
 */
using System.ComponentModel;

namespace Jalmenex.ProgrammableRelay.Modus
{
    public enum TypeGroupParameter
    {
        [Description("Previous values")]
        LastValue,

        [Description("All zero")]
        Zero,

        [Description("Fault value")]
        FaultValue
    }
}
