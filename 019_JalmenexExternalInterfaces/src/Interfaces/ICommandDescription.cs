/*
 * Pairs a command with its title and description.
 */
namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface ICommandDescription
    {
        ICommand Command { get; }
        string Title { get; }
        string Description { get; }
    }
}
