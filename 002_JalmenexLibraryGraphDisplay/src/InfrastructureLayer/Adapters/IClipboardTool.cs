/*
 * Contract for setting, checking and reading data kept under a string key.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters
{
    public interface IClipboardTool
    {
        void SetData(string key, object data);

        bool ContainsData(string key);

        object GetData(string key);
    }
}
