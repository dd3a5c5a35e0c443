/*
 * Calls native entry points named Get…Size in the DeviceInternalFunctions library and returns
 * their int results unchanged. Each public method checks Environment.Is64BitProcess and calls the
 * same entry point in either the x64 or the x86 build of the library. A process can load only a
 * native DLL that matches its own bitness.
 */
using System;
using System.Runtime.InteropServices;

namespace Jalmenex.ProgrammableRelay{

	public static class Native{

        /// <summary>
        /// Each entry point is declared twice, with the same EntryPoint but a different DLL and
        /// managed name. Because DllImport loads a library on first call, only the DLL matching the
        /// process is ever loaded through the wrappers below.
        /// </summary>
        [DllImport ("DeviceInternalFunctions_x86.dll" , EntryPoint = "GetSimulatePidRegInstanceSize" , CallingConvention = CallingConvention.Cdecl)]
        private static extern int GetSimulatePidRegInstanceSize32();

        [DllImport ("DeviceInternalFunctions_x64.dll" , EntryPoint = "GetSimulatePidRegInstanceSize" , CallingConvention = CallingConvention.Cdecl)]
        private static extern int GetSimulatePidRegInstanceSize64();

        [DllImport ("DeviceInternalFunctions_x86.dll" , EntryPoint = "GetSimulatePidInstanceSize" , CallingConvention = CallingConvention.Cdecl)]
        private static extern int GetSimulatePidInstanceSize32();

        [DllImport ("DeviceInternalFunctions_x64.dll" , EntryPoint = "GetSimulatePidInstanceSize" , CallingConvention = CallingConvention.Cdecl)]
        private static extern int GetSimulatePidInstanceSize64();

        [DllImport ("DeviceInternalFunctions_x86.dll" , EntryPoint = "GetPidRegInstanceSize" , CallingConvention = CallingConvention.Cdecl)]
        private static extern int GetPidRegInstanceSize32();

        [DllImport ("DeviceInternalFunctions_x64.dll" , EntryPoint = "GetPidRegInstanceSize" , CallingConvention = CallingConvention.Cdecl)]
        private static extern int GetPidRegInstanceSize64();

        [DllImport ("DeviceInternalFunctions_x86.dll" , EntryPoint = "GetPidInstanceSize" , CallingConvention = CallingConvention.Cdecl)]
        private static extern int GetPidInstanceSize32();

        [DllImport ("DeviceInternalFunctions_x64.dll" , EntryPoint = "GetPidInstanceSize" , CallingConvention = CallingConvention.Cdecl)]
        private static extern int GetPidInstanceSize64();

        [DllImport ("DeviceInternalFunctions_x86.dll" , EntryPoint = "GetPidValveInstanceSize" , CallingConvention = CallingConvention.Cdecl)]
        private static extern int GetPidValveInstanceSize32();

        [DllImport ("DeviceInternalFunctions_x64.dll" , EntryPoint = "GetPidValveInstanceSize" , CallingConvention = CallingConvention.Cdecl)]
        private static extern int GetPidValveInstanceSize64();

        /// <summary>
        /// The array is marshalled in one direction only ([In]), so native changes are not copied
        /// back; the length is passed separately.
        /// </summary>
        [DllImport ("DeviceInternalFunctions_x86.dll" , EntryPoint = "GetMasterModbusSize" , CallingConvention = CallingConvention.Cdecl)]
        private static extern int GetMasterModbusSize32( [In] byte[] data , int size );

        [DllImport ("DeviceInternalFunctions_x64.dll" , EntryPoint = "GetMasterModbusSize" , CallingConvention = CallingConvention.Cdecl)]
        private static extern int GetMasterModbusSize64( [In] byte[] data , int size );

        /// <summary>
        /// Two buffers, each followed by its length.
        /// </summary>
        [DllImport ("DeviceInternalFunctions_x86.dll" , EntryPoint = "GetVisualizationSize" , CallingConvention = CallingConvention.Cdecl)]
        private static extern int GetVisualizationSize32( byte[] visualizationData ,
                                                          int visualizationSize ,
                                                          byte[] constantData ,
                                                          int constantSize );

        [DllImport ("DeviceInternalFunctions_x64.dll" , EntryPoint = "GetVisualizationSize" , CallingConvention = CallingConvention.Cdecl)]
        private static extern int GetVisualizationSize64( byte[] visualizationData ,
                                                          int visualizationSize ,
                                                          byte[] constantData ,
                                                          int constantSize );

        /// <summary>
        /// Dispatches on process bitness, not operating system bitness, so a 32-bit process on
        /// 64-bit Windows still uses the x86 library.
        /// </summary>
        public static int GetVisualizationSize( byte[] visualizationData ,
                                                        int visualizationSize ,
                                                        byte[] constantData ,
                                                        int constantSize ){
            if ( Environment.Is64BitProcess )
                return GetVisualizationSize64( visualizationData , visualizationSize , constantData , constantSize );
            return GetVisualizationSize32( visualizationData , visualizationSize , constantData , constantSize );
        }

        /// <summary>
        /// [In] on this wrapper parameter has no effect on a managed call; marshalling is
        /// controlled by the extern declarations.
        /// </summary>
        public static int GetMasterModbusSize( [In] byte[] data , int size ){
            if ( Environment.Is64BitProcess )
                return GetMasterModbusSize64( data , size );
            return GetMasterModbusSize32( data , size );
        }

        /// <summary>
        /// If the DLL for the current bitness is absent, the call throws DllNotFoundException, and
        /// a missing export throws EntryPointNotFoundException; neither is caught here.
        /// </summary>
        public static int GetPidInstanceSize(){
            if ( Environment.Is64BitProcess )
                return GetPidInstanceSize64();
            return GetPidInstanceSize32();
        }

        /// <summary>
        /// Same dispatch as above, with no arguments.
        /// </summary>
        public static int GetPidRegInstanceSize(){
            if ( Environment.Is64BitProcess )
                return GetPidRegInstanceSize64();
            return GetPidRegInstanceSize32();
        }

        /// <summary>
        /// Same dispatch as above, with no arguments.
        /// </summary>
        public static int GetPidValveInstanceSize(){
            if ( Environment.Is64BitProcess )
                return GetPidValveInstanceSize64();
            return GetPidValveInstanceSize32();
        }

        /// <summary>
        /// Same dispatch as above, with no arguments.
        /// </summary>
        public static int GetSimulatePidInstanceSize(){
            if ( Environment.Is64BitProcess )
                return GetSimulatePidInstanceSize64();
            return GetSimulatePidInstanceSize32();
        }

        /// <summary>
        /// Same dispatch as above, with no arguments.
        /// </summary>
        public static int GetSimulatePidRegInstanceSize(){
            if ( Environment.Is64BitProcess )
                return GetSimulatePidRegInstanceSize64();
            return GetSimulatePidRegInstanceSize32();
        }
    }
}
