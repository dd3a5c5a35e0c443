/*
 * Decides from a raw byte array whether an output is on.
 */
namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface IOutputStateProperty
{
    bool IsOn(byte[] value);
}
