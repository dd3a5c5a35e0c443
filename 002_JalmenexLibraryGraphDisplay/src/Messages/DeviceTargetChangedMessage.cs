/*
 * An immutable message carrying a single path string, stored as given without checks.
 */
namespace Jalmenex.LibraryGraphDisplay.Messages
{
    internal class DeviceTargetChangedMessage
    {
        public string BinTemporaryPath { get; }

        public DeviceTargetChangedMessage(string binTemporaryPath)
        {
            BinTemporaryPath = binTemporaryPath;
        }
    }
}
