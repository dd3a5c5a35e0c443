/*
 * A selectable item offers a title and one property object.
 */
namespace Jalmenex.General.Interfaces
{
    public interface ISelectableElement
    {
        string Title { get; }

        object GetSelectableElementProperty();
    }
}
