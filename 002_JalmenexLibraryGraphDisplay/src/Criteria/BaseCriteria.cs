/*
 * Abstract root for criteria types; the protected constructor lets only subclasses create
 * instances.
 */
namespace Jalmenex.LibraryGraphDisplay.Criteria;

public abstract class BaseCriteria
{
    protected BaseCriteria()
    {
    }
}
