/*
 * Declares one asynchronous operation that receives a cancellation token from its caller.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Jalmenex.ExternalInterfaces;
public interface IAsyncCommand
{
    Task ExecuteAsync(CancellationToken token);
}
