/*
 * Contract for renaming a file from one name to another.
 */
namespace ReplicationAddOn.Application
{
    public interface IRenameFileService
    {
        void RenameFileByName(string originalFileName, string targetFileName);
    }
}
