/*
 * Accepts an action to post; the implementation decides where it runs.
 */
namespace Jalmenex.Compiling
{
    using System;

    public interface ISynchronizationContext
    {
        void Post(Action action);
    }
}
