/*
 * Contract that holds a native library handle as an IntPtr, replaced by UpdateHandle and read back
 * by GetHandle.
 */
using System;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Details
{
    public interface ILibraryHandleWrapper
    {
        void UpdateHandle(IntPtr libraryHandle);
        IntPtr GetHandle();
    }
}
