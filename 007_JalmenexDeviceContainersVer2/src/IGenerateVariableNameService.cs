/*
 * Derives a variable name from a container name.
 */
namespace Jalmenex.DeviceContainersVer2
{
    public interface IGenerateVariableNameService
    {
        string GetVariableNameByContainerName(string containerName);
    }
}
