/*
 * Read-only slot identity, geometry and display data, plus a check of whether a given element type
 * string fits the slot.
 */
namespace Jalmenex.LibraryGraphDisplay.Interfaces
{
    public interface ISlot
    {
        int Id { get; }
        
        int ElementsWidth { get; }

        string ImagePath { get; }

        bool IsEditable { get; }

        double Width { get; }

        double Height { get; }

        double X { get; }

        double Y { get; }

	    string UserFriendlyName { get; }

		bool ElementTypeValidForSlot(string type);
	}
}
