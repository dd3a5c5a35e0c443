/*
 * Get and set pairs for a name string and a description string.
 */
namespace Jalmenex.ProgrammableRelay
{
    public interface IAddressOutside
    {
        void SetName(string name);

        string GetName();

        void SetDescription(string description);

        string GetDescription();
    }
}
