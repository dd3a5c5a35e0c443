/*
 * Exports through MEF an input/output module for PWM analog outputs. The host calls CreateModel
 * with a description's parameter id, CreateNodeContainer for an editor view backed by a presenter,
 * and CreateElementProperties for the property wrapper. Deserialize parses JSON into the store
 * model and converts it through InputOutputTranslator. Initialize and SetDescription do nothing.
 */
using System.ComponentModel.Composition;
using System.Text.Json;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.InputOutputModule.ElementProperties;
using Jalmenex.InputOutputModule.Models;
using Jalmenex.InputOutputModule.Properties;
using Jalmenex.InputOutputModule.Serialization;
using Jalmenex.InputOutputModule.Views;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.InputOutputModule;

[Export(typeof(IInputOutputModule))]
[ExportMetadata("ModuleName", "PwmAnaloqueOutputModule")]
[ExportMetadata("Company", "Jalmenex-Moscow")]
public sealed partial class PwmAnaloqueOutputModule : IInputOutputModule, IModule, IInOutModelFactory, IModelDeserializable<IModelInfo>
{
    public string GroupName => Resources.Discrete;

    public void SetDescription(InOutDescription inOutDescription)
    {
    }

    /// <summary>
    /// The `as` cast means a model of another type reaches the properties object as null, whereas
    /// CreateNodeContainer's direct cast throws InvalidCastException instead.
    /// </summary>
    public IDynamicElementProperties CreateElementProperties(IDynamicElement dynamicElement, IModelInfo model) => new PwmAnalogOutputProperties(model as PwmAnalogOutputModel, dynamicElement);

    public void Initialize(IModuleHost host)
    {
    }

    public INodeContainer CreateNodeContainer(IModelInfo model) => new PwmDiscreteOutputView(new Presenters.PwmDiscreteOutputPresenter((PwmAnalogOutputModel)model));

    public IModelInfo CreateModel(IInputOutputDescription inOutDescription) => new PwmAnalogOutputModel(inOutDescription.ParameterId);

    public string GetTypeName() => throw new System.NotImplementedException();

    public System.Drawing.Image GetIcon() => null;

    public IModelInfo Deserialize(string data)
    {
        return InputOutputTranslator.From(JsonSerializer.Deserialize<PwmAnalogOutputStoreModel>(data));
    }
}
