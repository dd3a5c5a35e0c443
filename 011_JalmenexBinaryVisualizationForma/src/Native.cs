/*
 * Loads the native visualization libraries that match the process bitness and calls their exports
 * through delegates built from raw function pointers. Failures to load a library or find an export
 * become InvalidOperationException carrying the Win32 error code. Callers keep the returned handle
 * and release it through FreeLib.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Jalmenex.BinaryVisualizationFormat.Properties;

namespace Jalmenex.BinaryVisualizationFormat
{
    public static class Native
    {
        /// <summary>
        /// Matches the GetBiggestScreenSize export: it takes the byte array and returns a
        /// pointer-sized unsigned size.
        /// </summary>
        private delegate UIntPtr GetSize(byte[] data);

        /// <summary>
        /// Matches the UpdateVisuResourcesPointers export. Its pointer-sized result is compared
        /// with UpdatePointersSuccessResult.
        /// </summary>
        private delegate IntPtr UpdatePointers(byte[] data, uint fileAddress);
        
        private const int UpdatePointersSuccessResult = 0;

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr LoadLibrary(string path);

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string lpProcName);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern bool FreeLibrary(IntPtr hModule);

        public static IntPtr LoadVisualizationLib(string path)
        {
            return LoadLib(path, "VisuMemoryEstimate_x64.dll", "VisuMemoryEstimate_x86.dll");
        }

        public static IntPtr LoadVisuResourcesLib(string path)
        {
            return LoadLib(path, "VisuResourcesFunctions_x64.dll", "VisuResourcesFunctions_x86.dll");
        }

        private static IntPtr LoadLib(string path, string libraryName64, string libraryName86)
        {
            // Environment.Is64BitProcess picks the x64 or x86 file name, because a process can
            // only load a DLL of its own bitness.
            var handle = LoadLibrary(Path.Combine(path, Environment.Is64BitProcess ? libraryName64 : libraryName86));

            if (handle != IntPtr.Zero)
            {
                return handle;
            }
            // Read right after the failure; SetLastError on the import keeps the error code from
            // LoadLibrary.
            var errorCode = Marshal.GetLastWin32Error();
            throw new InvalidOperationException(string.Format(Resources.VisuzlizationLibLoadError, errorCode));
        }

        public static int GetVisualizationSize(IntPtr handle, byte[] serializedVisualizationGraph)
        {
            var intPtr = GetMethod(handle, "GetBiggestScreenSize");
            var fn = (GetSize)Marshal.GetDelegateForFunctionPointer(intPtr, typeof(GetSize));
            var result = fn(serializedVisualizationGraph);
            // Results above int.MaxValue, for example 3,000,000,000, make Convert.ToInt32 throw
            // OverflowException.
            return Convert.ToInt32(result.ToUInt32());
        }

        public static bool UpdateVisuResourcesPointers(IntPtr handle, byte[] serializedVisuResources, uint visuResourcesFileAddress)
        {
            var intPtr = GetMethod(handle, "UpdateVisuResourcesPointers");
            var fn = (UpdatePointers)Marshal.GetDelegateForFunctionPointer(intPtr, typeof(UpdatePointers));
            var result = fn(serializedVisuResources, visuResourcesFileAddress);
            // Only a zero return counts as success; any other value, such as 1, yields false.
            return Convert.ToInt32(result.ToInt32()) == UpdatePointersSuccessResult;
        }

        private static IntPtr GetMethod(IntPtr handle, string methodName)
        {
            var procAddress = GetProcAddress(handle, methodName);
            // When the export is missing, FreeLibrary is called on the handle before the same load
            // error as LoadLib is thrown.
            if (procAddress != IntPtr.Zero)
                return procAddress;
            {
                FreeLibrary(handle);
                var errorCode = Marshal.GetLastWin32Error();
                throw new InvalidOperationException(string.Format(Resources.VisuzlizationLibLoadError, errorCode));
            }
        }

        public static void FreeLib(IntPtr handle)
        {
            // A zero handle, such as one that was never loaded, is skipped.
            if (handle != IntPtr.Zero)
                FreeLibrary(handle);
        }
    }
}
