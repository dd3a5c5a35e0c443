/*
 * Returns a menu text chosen by a menu element's index.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;

internal interface ISelectMenuElementText
{
    string SelectMenuTextByElementIndex(int index);
}
