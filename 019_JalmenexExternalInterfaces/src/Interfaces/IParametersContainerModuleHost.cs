/*
 * Host contract for the parameter-container module: it combines module hosting, messaging, device
 * description, parameter updating and password handling, and adds operations mostly keyed by a
 * device instance Guid. These cover descriptor file lookup, saving and loading store models,
 * choosing variables for input and output parameters, keeping references between variables and
 * parameters, computing a start Modbus register, and asynchronous Modbus parameter reads, writes
 * and applying Ethernet settings.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;

namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface IParametersContainerModuleHost : IModuleHost, IShowingMessage, IDeviceDescriptor, IContainerParameterUpdater, IPasswordConteinerHost
{
    IEnumerable<string> GetSupportedContainerDescriptorFileNames(Guid deviceInstanceId, int containerId = -1);

    string GetLinkFileName();

    void SaveContainerStoreModels(IEnumerable<IModelInfo> storeModels, Guid deviceInstanceUId);

    IEnumerable<IModelInfo> LoadStoreModels(Guid deviceInstanceUId);

    IVariableDescriptor SelectVariableForOutputParameter(string parameterType, string typeSize, IVariableDescriptor currentVariable);

    IVariableDescriptor SelectVariableForInputParameter(string parameterType, string typeSize, IVariableDescriptor currentVariable);

    /// <summary>
    /// The reading reference carries minimum and maximum values as strings; the writing variant
    /// below takes no limits.
    /// </summary>
    void AddReadingReferenceToVariable(Guid variableDescriptorUniqueId, string containerName, string pathFromCatalogNames, int parameterUniqueId,
        string parameterDisplayName, string minimumValue, string maximumValue, string parameterType, int parameterTypeSize, Guid deviceInstanceUId);

    void AddWritingReferenceToVariable(Guid variableDescriptorUniqueId, string containerName, string pathFromCatalogNames, int parameterUniqueId, string parameterDisplayName,
        string parameterType, int parameterTypeSize, Guid deviceInstanceUId);

    /// <summary>
    /// Removal is keyed by variable Guid and parameter id only, with no device instance argument,
    /// unlike the add methods.
    /// </summary>
    void RemoveVariableReference(Guid variableDescriptorUniqueId, int parameterUniqueId);

    void ChangeLinkedParameterName(string parameterName, Guid variableUniqueId, int parameterUniqueId);

    IVariableDescriptor GetLinkedVariableByParameterId(Guid deviceInstanceUId, int parameterId);

    int CalculateStartModbusRegister(AutoParamData autoParamData, Guid deviceInstanceUId);

    DeviceDescription GetDeviceDescription(Guid deviceInstanceUId);

    /// <summary>
    /// Builds store models for a container from description node differences, also given the names
    /// of containers originally modified.
    /// </summary>
    IEnumerable<IModelInfo> CreateStoreModels(IEnumerable<DescriptionNodeValueData> differences, string containerName,
         IEnumerable<string> originallyModifiedContainerNames, Guid deviceInstanceUId);

    Task<ModbusParameterResponce> ReadParameters(ModbusParameterRequest request);

    Task<Responce> WriteParameters(WritingModbusParameterRequest request);

    Task<Responce> ApplyEthernetSettings(ApplyEthernetSettingsRequest command);

}
