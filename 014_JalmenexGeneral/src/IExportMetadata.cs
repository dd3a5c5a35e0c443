/*
 * Read-only export metadata with two strings, a module name and a company.
 */
namespace Jalmenex.General
{
    public interface IExportMetadata
    {
        string ModuleName { get; }

        string Company { get; }
    }
}
