namespace Jalmenex.General.Interfaces
{
    /// <summary>
    /// Transition from a screen to another screen.
    /// </summary>
    public interface IScreenTransition
    {
    }
}
