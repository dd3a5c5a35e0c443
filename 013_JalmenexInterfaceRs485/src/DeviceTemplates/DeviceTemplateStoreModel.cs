namespace Jalmenex.DeviceTemplates.InfrastructureLayer.Adapters.StoreModels;

/// <summary>
/// JSON shape of a device template; enums are kept as ints. Version 1 loads as the old device
/// model, 2 as the current one.
/// </summary>
internal sealed class DeviceTemplateStoreModel
{
    public int Version { get; init; }

    public Guid UniqueId { get; init; }

    public uint Address { get; init; }

    public int Rs485Mode { get; init; }

    public bool IsElderRegForward { get; init; }

    public bool IsElderByteForward { get; init; }

    public VariableStoreModel[] VariableModels { get; init; } = default!;

    public uint Polling { get; init; }

    public uint TimeOut { get; init; }

    public uint Attempts { get; init; }

    public string Comment { get; init; } = default!;

    public ushort RegistersPerRequestCount { get; init; }

    public bool UseGroupRequests { get; init; }

    public string VariableNamesPrefix { get; init; } = default!;

    public string VariableNamesPostfix { get; init; } = default!;
}

/// <summary>
/// JSON shape of one variable of a device template.
/// </summary>
internal sealed class VariableStoreModel
{
    public Guid UniqueId { get; init; }

    public string Name { get; init; } = default!;

    public int DataType { get; init; }

    public uint Register { get; init; }

    public int RegisterCount { get; init; }

    public uint BitNumber { get; init; }

    public int ReadFunction { get; init; }

    public int WriteFunction { get; init; }

    public string Comment { get; init; } = default!;

    public Guid OwnerDeviceId { get; init; }

    public bool? WritedVariableToChanged { get; init; }
}
