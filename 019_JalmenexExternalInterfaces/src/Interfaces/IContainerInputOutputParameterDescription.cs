/*
 * Read-only description of a container input/output parameter; its limits and default value are
 * strings, not numbers, while the unique id is an int.
 */
namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface IContainerInputOutputParameterDescription
{
    string MaxValue { get; }
    string MinValue { get; }
    int UniqueId { get; }
    string DefaultValue { get; }
    string ContainerName { get; }
    string PropertyName { get; }
    string Name { get; }
}
