/*
 * Module host that also shows messages and describes a device, adding asynchronous reading and
 * writing of a RealDateTime.
 */
using Jalmenex.General;
using System.Threading.Tasks;

namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface IDateTimeContainerHost: IModuleHost,IShowingMessage,IDeviceDescriptor
{
    Task<RealDateTime> ReadDateTimeAsync();
    Task WriteDateTimeAsync(RealDateTime realDateTime);
}
