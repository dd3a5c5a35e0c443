/*
 * Declares the one operation an entry item offers: saving itself.
 */
namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IEntryItem
    {
        void Save();
    }
}
