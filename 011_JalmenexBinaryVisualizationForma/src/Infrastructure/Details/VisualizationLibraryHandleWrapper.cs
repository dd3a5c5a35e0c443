/*
 * Holds a native library handle that services read on each call, so UpdateHandle redirects their
 * later native calls without rebuilding those services.
 */
using System;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Details
{
    public class VisualizationLibraryHandleWrapper : ILibraryHandleWrapper
    {
        private IntPtr _libraryHandle;

        public VisualizationLibraryHandleWrapper(IntPtr libraryHandle)
        {
            _libraryHandle = libraryHandle;
        }

        public void UpdateHandle(IntPtr libraryHandle)
        {
            _libraryHandle = libraryHandle;
        }

        public IntPtr GetHandle()
        {
            return _libraryHandle;
        }
    }
}
