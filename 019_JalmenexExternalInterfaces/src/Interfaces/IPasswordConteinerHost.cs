/*
 * Module host adding asynchronous password operations: querying protection state, setting,
 * changing and resetting a password. Each setter defaults its cancellation token to none, while
 * IsNotPasswordProtected requires one.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface IPasswordConteinerHost : IModuleHost, IShowingMessage, IDeviceDescriptor
{
    Task<bool> IsNotPasswordProtected(CancellationToken token);

    Task SetNewPassword(string newPassword, CancellationToken token = default);

    Task ChangePassword(string oldPassword, string newPassword, CancellationToken token = default);

    Task ResetPassword(string password, CancellationToken token = default);
}
