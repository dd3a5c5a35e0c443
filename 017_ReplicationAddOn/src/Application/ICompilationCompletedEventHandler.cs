/*
 * Handler contract that takes a sender object and a source file path once compilation completes.
 */
namespace ReplicationAddOn.Application
{
    public interface ICompilationCompletedEventHandler
    {
        void Handle(object o, string sourceFilePath);
    }
}
