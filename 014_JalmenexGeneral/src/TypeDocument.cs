/*
 * Kinds of document: Logic is zero, Visual is one.
 */
namespace Jalmenex.General
{
    public enum TypeDocument
    {
        Logic,
        Visual,
    }
}
