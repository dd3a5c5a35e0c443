/*
 * Progress sink taking a maximum value and progress values with a message.
 */
namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IProgressBar
    {
        void SetProgressValue(int value, string message);
        void SetMaximumProgress(int value);
    }
}
