/*
 * Kinds of visualization resources; Image is the only member.
 */
namespace Jalmenex.LibraryGraphDisplay.DomainLayer
{
    public enum VisualizationResourceType
    {
        Image
    }
}
