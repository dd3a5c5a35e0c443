/*
 * Converts between in-memory device snapshots and the flat store models used for device templates.
 * CreateTemplateStoreModel copies the device settings, stores enum values as ints and maps each
 * variable through To. CreateSnapshot reverses this: it rebuilds the mode and variable enums from
 * ints with Enum.ToObject and rebuilds each variable through From. DeviceTemplateRepository calls
 * the first from Store and the second from LoadAll. The Version field is carried through both, so
 * LoadAll can choose the model class.
 */
using Jalmenex.DeviceTemplates.InfrastructureLayer.Adapters.StoreModels;
using Jalmenex.ExternalInterfaces;
using Jalmenex.InterfaceRs485.Models;
using Jalmenex.ProgrammableRelay;
using System;
using System.Linq;

namespace Jalmenex.InterfaceRs485.Adapters;

internal static class Rs485DeviceTemplateTranslator
{
    internal static DeviceTemplateStoreModel CreateTemplateStoreModel(Rs485DeviceSnapshot snapshot)
    {
        // Variables are copied eagerly with ToArray, so the store model holds a fixed array and
        // later changes to the snapshot's variable sequence do not reach it.
        return new DeviceTemplateStoreModel
        {
            Version = snapshot.Version,

            UniqueId = snapshot.UniqueId,
            Address = snapshot.Address,
            Rs485Mode = (int)snapshot.Rs485Mode,
            IsElderRegForward = snapshot.IsElderRegForward,
            IsElderByteForward = snapshot.IsElderByteForward,
            VariableModels = snapshot.Rs485Variables.Select(To).ToArray(),
            Polling = snapshot.Polling,
            TimeOut = snapshot.TimeOut,
            Attempts = snapshot.Attempts,
            Comment = snapshot.Comment,
            RegistersPerRequestCount = snapshot.RegistersPerRequestCount,
            UseGroupRequests = snapshot.UseGroupRequests,
            
            VariableNamesPrefix = snapshot.VariableNamesPrefix,
            VariableNamesPostfix = snapshot.VariableNamesPostfix
        };
    }

    /// <summary>
    /// The three Guid.Empty values and the false flag are fixed here rather than read from the
    /// store model, so every loaded template gets the same values for them.
    /// </summary>
    internal static Rs485DeviceSnapshot CreateSnapshot(DeviceStoreModel storeModel)
    {
        var deviceMetaData = storeModel.MetaData.CreateDeviceMetaData();
        var deviceTemplate = storeModel.Template;
        // Enum.ToObject does not check the value, so a stored int that matches no Rs485Mode member
        // still comes through as that number instead of throwing.
        var deviceMode = (Rs485Mode)Enum.ToObject(typeof(Rs485Mode), deviceTemplate.Rs485Mode);

        // The variable Select is deferred, so From runs only when the sequence is enumerated. Each
        // variable gets the template's UniqueId as its owner and the device mode decoded above.
        return new Rs485DeviceSnapshot(deviceTemplate.UniqueId,
                                       deviceTemplate.Address,
                                       deviceMode,
                                       deviceTemplate.IsElderRegForward,
                                       deviceTemplate.IsElderByteForward,
                                       deviceTemplate.VariableModels.Select(variable => From(variable, deviceMode, deviceTemplate.UniqueId)),
                                       deviceTemplate.Polling,
                                       deviceTemplate.TimeOut,
                                       deviceTemplate.Attempts,
                                       deviceTemplate.Comment,
                                       Guid.Empty,
                                       Guid.Empty,
                                       Guid.Empty,
                                       false,
                                       deviceMetaData,
                                       deviceTemplate.Version,
                                       deviceTemplate.RegistersPerRequestCount,
                                       deviceTemplate.UseGroupRequests,
                                       deviceTemplate.VariableNamesPrefix,
                                       deviceTemplate.VariableNamesPostfix);
    }

    /// <summary>
    /// The register count and the read and write functions come from the variable model's getters,
    /// and the variable's DeviceUniqueId is stored as OwnerDeviceId.
    /// </summary>
    private static VariableStoreModel To( Rs485VariableModel variableModel)
    {
        return new VariableStoreModel
        {
            UniqueId = variableModel.VariableId,
            Name = variableModel.Name,
            DataType = (int)variableModel.Type,
            Register = variableModel.Register,
            RegisterCount = variableModel.GetRegisterCount(),
            BitNumber = variableModel.Bit,
            ReadFunction = variableModel.GetReadFunction(),
            WriteFunction = variableModel.GetWriteFunction(),
            Comment = variableModel.Comment,
            OwnerDeviceId = variableModel.DeviceUniqueId,
            WritedVariableToChanged = variableModel.WritedVariableToChanged
        };
    }

    /// <summary>
    /// Rebuilds a variable through Rs485VariableModel.FromSnapshot with the device mode. The owner
    /// comes from the ownerDeviceId argument, not from storeModel.OwnerDeviceId, and three Guid
    /// fields are set to Guid.Empty. The data type and the read and write functions are cast from
    /// stored ints without a check, the same way as the mode.
    /// </summary>
    private static Rs485VariableModel From( VariableStoreModel storeModel, Rs485Mode deviceMode, Guid ownerDeviceId)
    {
        return Rs485VariableModel.FromSnapshot(new Rs485VariableSnapshot(storeModel.UniqueId,
                                                                         storeModel.Name,
                                                                         (VariableType)Enum.ToObject(typeof(VariableType), storeModel.DataType),
                                                                         storeModel.Register,
                                                                         storeModel.RegisterCount,
                                                                         storeModel.BitNumber,
                                                                         (Rs485ReadFunction)Enum.ToObject(typeof(Rs485ReadFunction), storeModel.ReadFunction),
                                                                         (Rs485WriteFunction)Enum.ToObject(typeof(Rs485WriteFunction), storeModel.WriteFunction),
                                                                         Guid.Empty,
                                                                         Guid.Empty,
                                                                         Guid.Empty,
                                                                         storeModel.Comment,
                                                                         ownerDeviceId,
                                                                         storeModel.WritedVariableToChanged),
                                                deviceMode);
    }
}
