/*
 * Exports discrete-input pins to the host through MEF and creates their models, views, property
 * sheets and deserialized models. Initialize must run before CreateModel, because each new model
 * takes its input-filtering capability from the host's device description.
 */
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.InputOutputModule.ElementProperties;
using Jalmenex.InputOutputModule.Models;
using Jalmenex.InputOutputModule.Presenters;
using Jalmenex.InputOutputModule.Serialization;
using Jalmenex.InputOutputModule.Views;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Design;
using System.Text.Json;
using Jalmenex.InputOutputModule.Properties;

namespace Jalmenex.InputOutputModule
{
    [Export(typeof(IInputOutputModule))]
    [ExportMetadata("ModuleName", "DiscreteInputModule")]
    [ExportMetadata("Company", "Jalmenex-Moscow")]
    public sealed class DiscreteInputModule : IInputOutputModule, IInOutModelFactory, IModelDeserializable<IModelInfo>
    {
        private IModuleHost _host;

        public string GroupName => Resources.Discrete;

        public void SetDescription(InOutDescription inOutDescription)
        {
        }

        public IDynamicElementProperties CreateElementProperties(IDynamicElement dynamicElement, IModelInfo model)
        {
            // The dynamic element is not passed on; the property sheet sees only the
            // DiscreteInputModel.
            return new DiscreteInputProperties((DiscreteInputModel)model);
        }

        public void Initialize(IModuleHost host)
        {
            _host = host;
        }

        public INodeContainer CreateNodeContainer(IModelInfo model)
        {
            return new DiscreteInputView(new DiscreteInputPresenter((DiscreteInputModel)model));
        }

        public string GetTypeName()
        {
            throw new NotImplementedException();
        }

        public System.Drawing.Image GetIcon()
        {
            // Returns no image instead of throwing.
            return null;
        }

        public IModelInfo CreateModel(IInputOutputDescription inOutDescription)
        {
            // CanFilterInput is copied into the model when it is created. If Initialize has not
            // run, _host is null and this throws NullReferenceException.
            return new DiscreteInputModel(inOutDescription.ParameterId, _host.GetDeviceDescription().CanFilterInput);
        }

        public IModelInfo Deserialize(string data)
        {
            // A null string is not checked here, so JsonSerializer throws ArgumentNullException;
            // the output module returns null in that case.
            return InputOutputTranslator.From(JsonSerializer.Deserialize<DiscreteInputStoreModel>(data));
        }
    }
}
