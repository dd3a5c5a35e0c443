/*
 * Stand-in for the device maker's native library DeviceInternalFunctions_x86.dll / _x64.dll,
 * which is absent. It answers the size queries that Jalmenex.ProgrammableRelay.Native makes, so
 * the image generator runs; the sizes are plain values, not the firmware's own.
 * .ci/run builds it with gcc into libDeviceInternalFunctions.so; App.config maps both DLL names
 * to it with a Mono dllmap.
 */

/* RAM of one function-block instance: 4 bytes for each variable of the block's template. */
int GetPidInstanceSize(void) { return 14 * 4; }
int GetPidRegInstanceSize(void) { return 34 * 4; }
int GetPidValveInstanceSize(void) { return 34 * 4; }
int GetSimulatePidInstanceSize(void) { return 14 * 4; }
int GetSimulatePidRegInstanceSize(void) { return 34 * 4; }

/* Working RAM of a Modbus master: room for one copy of its built settings. */
int GetMasterModbusSize(const unsigned char *data, int size) { (void)data; return size; }

/* Working RAM of the display: room for one copy of its code and constants. */
int GetVisualizationSize(const unsigned char *visualizationData, int visualizationSize,
                         const unsigned char *constantData, int constantSize)
{
    (void)visualizationData;
    (void)constantData;
    return visualizationSize + constantSize;
}
