/*
 * Connects analog-input pins to the host through MEF. The class is exported as IInputOutputModule
 * and also creates, shows and deserializes AnalogInputModel instances. Initialize must run before
 * CreateNodeContainer, because the view receives the stored host. CreateModel,
 * CreateElementProperties and Deserialize do not read the host. The model, view and property sheet
 * for a pin are linked only by the AnalogInputModel that each call casts from the IModelInfo it
 * receives.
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
    [ExportMetadata("ModuleName", "AnaloqueInputModule")]
    [ExportMetadata("Company", "Jalmenex-Moscow")]
    public sealed class AnaloqueInputModule : IInputOutputModule, IInOutModelFactory, IModelDeserializable<IModelInfo>
    {
        /// <summary>
        /// Set only by Initialize; CreateNodeContainer hands it to the view as its IDeviceDescriptor,
        /// so Initialize must run first.
        /// </summary>
        private IModuleHost _host;


        public string GroupName => Resources.Analog;

        public void SetDescription(InOutDescription inOutDescription)
        {
        }

        public IDynamicElementProperties CreateElementProperties(IDynamicElement dynamicElement, IModelInfo model)
        {
            // The model must be an AnalogInputModel, or the cast throws InvalidCastException. The
            // dynamic element is passed on to the property sheet.
            return new AnaloqueInputProperties((AnalogInputModel)model, dynamicElement);
        }
        
        public void Initialize(IModuleHost host)
        {
            _host = host;
        }

        public INodeContainer CreateNodeContainer(IModelInfo model)
        {
            // The view gets the host as an IDeviceDescriptor.
            return new AnalogInputView(new AnalogInputPresenter((AnalogInputModel)model), _host);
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
            // Only ParameterId from the description is carried into the new model.
            return new AnalogInputModel(inOutDescription.ParameterId);
        }

        public IModelInfo Deserialize(string data)
        {
            // The JSON text "null" deserializes to null, and the null is turned into a
            // JsonException here, so InputOutputTranslator.From never receives null. Malformed
            // JSON makes the serializer throw JsonException itself.
            return InputOutputTranslator.From(JsonSerializer.Deserialize<AnalogInputStoreModel>(data) ?? throw new JsonException());
        }
    }
}
