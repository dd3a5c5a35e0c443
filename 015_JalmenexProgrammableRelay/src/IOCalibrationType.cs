/*
 * Input and output calibration kinds, with None as the zero default.
 */
namespace Jalmenex.ProgrammableRelay
{
    public enum IOCalibrationType
    {
        None,

        DefaultInput,

        DatInput,

        CdmInput
    }
}
