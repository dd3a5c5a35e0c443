using Jalmenex.InterfaceRs485.Adapters;

namespace Jalmenex.DeviceTemplates.InfrastructureLayer.Adapters.StoreModels;

/// <summary>
/// One device template with its metadata, as a template file holds it.
/// </summary>
internal sealed class DeviceStoreModel
{
    public DeviceStoreModel(DeviceTemplateStoreModel template, DeviceMetaDataStoreModel metaData)
    {
        Template = template;
        MetaData = metaData;
    }

    public DeviceTemplateStoreModel Template { get; }

    public DeviceMetaDataStoreModel MetaData { get; }
}
