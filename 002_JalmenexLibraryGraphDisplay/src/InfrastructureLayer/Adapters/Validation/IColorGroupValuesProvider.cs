namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Validation
{
    /// <summary>
    /// The values already given to the entries of a colour group.
    /// </summary>
    public interface IColorGroupValuesProvider
    {
        bool IsValueTaken(uint value, uint selfLastValidValue);
    }
}
