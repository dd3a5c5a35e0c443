/*
 * Add-on module that returns its command description, given the add-on host.
 */
using Jalmenex.General.Interfaces;

namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IAddOnModule
    {
        ICommandDescription GetCommand(IAddOnHost host);
    }
}
