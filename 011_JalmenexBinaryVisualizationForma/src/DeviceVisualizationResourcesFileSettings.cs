/*
 * Carries the two addresses that the resources build needs, plus fixed names for the resources
 * binary file and its text dump.
 */
namespace Jalmenex.BinaryVisualizationFormat;

public class DeviceVisualizationResourcesFileSettings
{
    public const string VisualizationResourcesBinaryFileName = "VisuResources.bin";
    public const string VisualizationResourcesTxtFileName = "VisuResourcesBin.txt";
    
    public DeviceVisualizationResourcesFileSettings(ushort visualizationResourcesRegisterAddress, uint visualizationResourcesFileAddress)
    {
        VisualizationResourcesRegisterAddress = visualizationResourcesRegisterAddress;
        VisualizationResourcesFileAddress = visualizationResourcesFileAddress;
    }

    public ushort VisualizationResourcesRegisterAddress { get; }
    /// <summary>
    /// Passed to the native pointer update, while the register address is used when the resource
    /// bytes are registered.
    /// </summary>
    public uint VisualizationResourcesFileAddress { get; }
}
