/*
 * Kinds of format entry, valued 1 through 4; no member is 0, so default(FormatTypeId) matches no
 * named value.
 */
namespace Jalmenex.BinaryVisualizationFormat.Domain
{
    internal enum FormatTypeId
    {
        Constant = 1,
        Variable = 2,
        ObjectReference = 3,
        ExternalReference = 4

    }
}
