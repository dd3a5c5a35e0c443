/*
 * Minimal module info exposing only an unsigned address.
 */
namespace Jalmenex.ProgrammableRelay.Interfaces;

public interface IDeviceModuleInfo
{
    uint Address { get; }
}
