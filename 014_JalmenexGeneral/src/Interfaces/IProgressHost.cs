/*
 * IProgress<T> plus the current Value and a Reset taking text and a maximum.
 */
using System;

namespace Jalmenex.General.Interfaces
{
    public interface IProgressHost<T> : IProgress<T>
    {
        T Value { get; }

        void Reset(string text, int maxValue);
    }
}
