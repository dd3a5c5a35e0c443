/*
 * Keeps device templates in memory as store models keyed by unique id, and turns them back into
 * device models. Store snapshots a device model and converts it through
 * Rs485DeviceTemplateTranslator. LoadAll converts the other way and picks the model class from the
 * stored template version. Deserialize replaces the whole contents with what a serializer decodes,
 * and SerializeByUniqueId hands one stored template to a serializer to get its bytes.
 */
using Jalmenex.DeviceTemplates.InfrastructureLayer.Adapters.Serialization;
using Jalmenex.DeviceTemplates.InfrastructureLayer.Adapters.StoreModels;
using Jalmenex.InterfaceRs485.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.InterfaceRs485.Adapters;

internal sealed class DeviceTemplateRepository : IDeviceTemplateRepository
{
    private readonly Dictionary<Guid, DeviceStoreModel> _deviceTemplates = new();

    public void Store(BaseRs485DeviceModel model)
    {
        Rs485DeviceSnapshot snapshot = CreateTemplateSnapshot(model);

        _deviceTemplates[model.UniqueId] = new DeviceStoreModel(
            Rs485DeviceTemplateTranslator.CreateTemplateStoreModel(snapshot),
            DeviceMetaDataStoreModel.From(snapshot.MetaData));
    }

    public IEnumerable<BaseRs485DeviceModel> LoadAll()
    {
        // The iterator is lazy, so each store model is converted only when the caller reaches it.
        // An unsupported version throws at that point, after the earlier entries have already been
        // yielded.
        foreach (var storeModel in _deviceTemplates.Values)
        {
            switch (storeModel.Template.Version)
            {
                case 1:
                    yield return new OldRs485DeviceModel(Rs485DeviceTemplateTranslator.CreateSnapshot(storeModel), null);
                    break;

                case 2:
                    yield return new Rs485DeviceModel(Rs485DeviceTemplateTranslator.CreateSnapshot(storeModel), null);
                    break;

                default:
                    throw new NotSupportedException();
            }
        }
    }

    public void Deserialize(IEnumerable<byte[]> deviceTemplatesData, IDeviceTemplateSerializer serializer)
    {
        // Clearing first makes this a full replacement. If Add below meets two store models with
        // the same template id, it throws ArgumentException and the dictionary keeps only the
        // entries added before that one.
        _deviceTemplates.Clear();
        serializer.Deserialize(deviceTemplatesData.ToArray());

        foreach (var storeModel in serializer.LoadAll())
        {
            _deviceTemplates.Add(storeModel.Template.UniqueId, storeModel);
        }
    }

    public IEnumerable<byte> SerializeByUniqueId(Guid deviceTemplateUId, IDeviceTemplateSerializer serializer)
    {
        if (!_deviceTemplates.TryGetValue(deviceTemplateUId, out DeviceStoreModel model))
        {
            throw new InvalidOperationException();
        }

        serializer.Add(model);

        return serializer.Serialize();
    }

    private static Rs485DeviceSnapshot CreateTemplateSnapshot(BaseRs485DeviceModel model) =>
        model switch
        {
            OldRs485DeviceModel oldModel => oldModel.CreateDeviceTemplateSnapshot(),
            Rs485DeviceModel newModel => newModel.CreateDeviceTemplateSnapshot(),
            _ => throw new NotSupportedException()
        };
}
