/*
 * Holds the register address where the compiled visualization is registered, and fixed names for
 * its binary output and its text dump.
 */
namespace Jalmenex.BinaryVisualizationFormat;

public class DeviceVisualizationFileSettings
{
    public const string VisualizationBinaryFileName = "VisuConfig.bin";
    public const string VisualizationTxtFileName = "ConfigBin.txt";

    public DeviceVisualizationFileSettings(ushort visualizationFileRegisterAddress)
    {
        VisualizationFileRegisterAddress = visualizationFileRegisterAddress;
    }

    public ushort VisualizationFileRegisterAddress { get; }
}
