/*
 * Lets an object get and set a reference to a shared CommonResources store.
 */
using Jalmenex.LibraryGraphDisplay.Classes;

namespace Jalmenex.LibraryGraphDisplay.Interfaces
{
    public interface IReferenceToResourceStore
    {
        CommonResources ResorcesStore { get; set; }        
    }
}
