using System.Threading.Tasks;

namespace Jalmenex.General
{
    /// <summary>
    /// Extensions of <see cref="TaskCompletionSource{TResult}"/>.
    /// </summary>
    public static class TaskCompletionSourceExtensions
    {
        /// <summary>
        /// Completes the source with the value and returns its task.
        /// </summary>
        public static Task<T> GetCompletedTask<T>(this TaskCompletionSource<T> source, T value)
        {
            source.SetResult(value);
            return source.Task;
        }
    }
}
