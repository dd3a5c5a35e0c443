/*
 * An internal class with no members.
 */
namespace Jalmenex.General.Interfaces
{
    internal class IViewableMetaData
    {
    }
}
