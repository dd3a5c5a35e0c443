/*
 * Exports the dynamic pin kind to the host through MEF. A pin either describes itself through
 * parameter files and is loaded as a universal InputOutputModel, or is built from parameter
 * descriptions the host supplies, giving a DynamicInputOutputModel. CreateElementProperties picks
 * the matching property sheet from the model's runtime type. Initialize must store the host first,
 * because both the host-built path of CreateModel and Deserialize depend on it.
 * CreateNodeContainer returns no view for either kind.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Design;
using System.Text.Json;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.InputOutputModule.ElementProperties;
using Jalmenex.InputOutputModule.Models;
using Jalmenex.InputOutputModule.Presenters;
using Jalmenex.InputOutputModule.Serialization;
using Jalmenex.InputOutputModule.Views;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;
using System.Linq;
using System.Text.Json.Serialization;
using Jalmenex.InputOutputModule.Properties;

namespace Jalmenex.InputOutputModule
{
    [Export(typeof(IInputOutputModule))]
    [ExportMetadata("ModuleName", "DynamicInputOutputModule")]
    [ExportMetadata("Company", "Jalmenex-Moscow")]
    public sealed class DynamicInputOutputModule : IInputOutputModule, IInOutModelFactory, IModelDeserializable<IModelInfo>
    {
        private IModuleHost _host;

        public string GroupName => Resources.Discrete;

        public IDynamicElementProperties CreateElementProperties(IDynamicElement dynamicElement, IModelInfo model)
        {
            // A module described by parameter and type descriptions (022) gets the universal property sheet.
            if (model is UniversalInputOutputModule.Models.InputOutputModel)
                return new UniversalInputOutputModule.PropertyGrid.UniversalModuleProperties(model, new JsonSerializerOptions { Converters = { new Jalmenex.Visualization.Infrastructure.Adapters.JsonConverters.ObjectToInferredTypesConverter() } });
            // A model that is neither universal nor a DynamicInputOutputModel makes this cast
            // throw InvalidCastException.
            return new DynamicInputOutputProperties((DynamicInputOutputModel)model, dynamicElement);
        }

        public void Initialize(IModuleHost host)
        {
            _host = host;
        }

        public INodeContainer CreateNodeContainer(IModelInfo model)
        {
            return null;
        }

        public string GetTypeName()
        {
            throw new NotImplementedException();
        }

        public System.Drawing.Image GetIcon()
        {
            throw new NotImplementedException();
        }
        
        public IModelInfo CreateModel(IInputOutputDescription inOutDescription)
        {
            // A pin whose description names its parameter and parameter-type files is a module of those
            // descriptions (022), shown by the universal property sheet.
            if (!string.IsNullOrEmpty(inOutDescription.ParametersFileSource))
                return UniversalInputOutputModule.Models.InputOutputModel.Load(inOutDescription);

            // Otherwise accepts only InputOutputDescription, and the host must implement
            // IInputOutputParameterHost; otherwise InvalidOperationException.
            if (inOutDescription is not InputOutputDescription description)
                throw new InvalidOperationException();

            // The description type is checked before the host, so a wrong description is reported
            // even if Initialize has not run.
            if (_host is not IInputOutputParameterHost host)
                throw new InvalidOperationException();
            
            // Each parameter description from the host is wrapped in a ParameterModel. Select is
            // lazy, so the wrapping happens when the sequence is enumerated, not here.
            var parameters = host.GetInOutContainerParameterDescriptions(description).Select(item => new ParameterModel(item));
            // The pin is identified by both its ParameterId and its VariableIndex.
            return new DynamicInputOutputModel(parameters, new InputOutputIdentificator(description.ParameterId, description.VariableIndex));
        }

        public IModelInfo Deserialize(string data)
        {
            // The host is passed on as IModelDeserializable of parameter descriptions when it
            // implements that interface, and as null otherwise. A null string makes JsonSerializer
            // throw ArgumentNullException.
            return InputOutputTranslator.From(JsonSerializer.Deserialize<DynamicInputOutputStoreModel>(data), _host as IModelDeserializable<IContainerInputOutputParameterDescription>);
        }
    }
}
