/*
 * Defines three fail-safe options, each paired with display text through a Description attribute.
 */
using System.ComponentModel;

namespace Jalmenex.ProgrammableRelay.Modus
{
    public enum FailSafeEnum
    {
        [Description("Previos values")]
        PreviousValues,
        [Description("All Zero")]
        AllZero,
        [Description("FaultValue")]
        FaultValue
    }
}
