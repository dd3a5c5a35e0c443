/*
 * Exports analog-output pins to the host through MEF and creates their models, views, property
 * sheets and deserialized models. Unlike the input module it keeps no host: Initialize does
 * nothing, and CreateModel builds an AnalogOutputModel without reading the pin description.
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
    [ExportMetadata("ModuleName", "AnaloqueOutputModule")]
    [ExportMetadata("Company", "Jalmenex-Moscow")]
    public sealed class AnaloqueOutputModule : IInputOutputModule, IInOutModelFactory, IModelDeserializable<IModelInfo>
    {
        public string GroupName => Resources.Analog;

        public IDynamicElementProperties CreateElementProperties(IDynamicElement dynamicElement, IModelInfo model)
        {
            // The model goes to the property sheet as a plain IModelInfo without a cast, and the
            // dynamic element is not used.
            return new AnaloqueOutputProperties(model);
        }

        public void Initialize(IModuleHost host)
        {
        }

        public INodeContainer CreateNodeContainer(IModelInfo model)
        {
            // Any model other than AnalogOutputModel makes the cast throw InvalidCastException.
            return new AnalogOutputView(new AnalogOutputPresenter((AnalogOutputModel)model));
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
            return new AnalogOutputModel();
        }

        public IModelInfo Deserialize(string data)
        {
            // A null string returns null and never reaches JsonSerializer, which would throw
            // ArgumentNullException. The JSON text "null" still passes a null store model to
            // InputOutputTranslator.From.
            return data == null ? null : InputOutputTranslator.From(JsonSerializer.Deserialize<AnalogOutputStoreModel>(data));
        }
    }
}
