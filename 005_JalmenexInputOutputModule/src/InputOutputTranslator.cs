/*
 * Converts each kind of input/output between its stored form and its in-memory model, in both
 * directions. The From overloads copy the stored fields into a snapshot and pass it to the model's
 * constructor. The To overloads give the model's snapshot to the store type's own From factory.
 * Dynamic and parameter models are the exceptions and go to that factory whole. For a dynamic
 * model, each stored parameter's serialized description goes through the supplied deserializer
 * before its stored value is put back.
 */
using System;
using System.Linq;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.InputOutputModule.Models;
using Jalmenex.InputOutputModule.Serialization;
using Jalmenex.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;

namespace Jalmenex.InputOutputModule;

internal sealed class InputOutputTranslator
{
    internal static AnalogInputModel From(AnalogInputStoreModel storeModel) => new(new AnalogInputModelSnapshot(storeModel.ParameterIndex, storeModel.Filter, storeModel.Level0, storeModel.Level1, storeModel.WorkMode, storeModel.SensorType, storeModel.LowLimit, storeModel.HighLimit, storeModel.DotValue, storeModel.Comment));

    internal static AnalogOutputModel From(AnalogOutputStoreModel storeModel) => new(new AnalogOutputModelSnapshot(storeModel.Comment));

    internal static DiscreteInputModel From(DiscreteInputStoreModel storeModel) => new(new DiscreteInputModelSnapshot(storeModel.Filter, storeModel.Comment, storeModel.ParameterIndex, storeModel.IsFilter));

    /// <summary>
    /// The deserializer is checked up front because the Select below is deferred. A null would
    /// otherwise surface only later, when the parameter sequence is enumerated, and not at this
    /// call.
    /// </summary>
    internal static DynamicInputOutputModel From(DynamicInputOutputStoreModel storeModel, IModelDeserializable<IContainerInputOutputParameterDescription> deserializator)
    {
        if (deserializator == null)
        {
            throw new ArgumentNullException("deserializator");
        }

        // Each parameter is rebuilt from its deserialized description first, and its stored value
        // is then set through the initializer. The identificator comes from the private overload
        // below.
        return new DynamicInputOutputModel(storeModel.ParameterModels.Select((item) => new ParameterModel(deserializator.Deserialize(item.SerializedParameterDescription))
        {
            ParameterValue = item.Value
        }), From(storeModel.InputOutputIdentificator))
        {
            Comment = storeModel.Comment
        };
    }

    /// <summary>
    /// Used only for the identificator nested inside a dynamic store model. ParameterId and
    /// VariableIndex are copied unchanged.
    /// </summary>
    private static InputOutputIdentificator From(InputOutputIdentificatorStoreModel storeModel) => new(storeModel.ParameterId, storeModel.VariableIndex);

    internal static PwmAnalogOutputModel From(PwmAnalogOutputStoreModel storeModel) => new(new PwmAnalogOutputModelSnapshot(storeModel.ParameterIndex, storeModel.OutputMode, storeModel.PwmPeriod, storeModel.PwmMinImpulse, storeModel.Comment));

    internal static AnalogInputStoreModel To(AnalogInputModel model) => AnalogInputStoreModel.From(model.CreateSnapshot());

    internal static AnalogOutputStoreModel To(AnalogOutputModel model) => AnalogOutputStoreModel.From(model.CreateSnapshot());

    internal static DiscreteInputStoreModel To(DiscreteInputModel model) => DiscreteInputStoreModel.From(model.CreateSnapshot());

    internal static DynamicInputOutputStoreModel To(DynamicInputOutputModel model) => DynamicInputOutputStoreModel.From(model);

    internal static PwmAnalogOutputStoreModel To(PwmAnalogOutputModel model) => PwmAnalogOutputStoreModel.From(model.CreateSnapshot());

    internal static ParameterStoreModel To(ParameterModel model) => ParameterStoreModel.From(model);
}
