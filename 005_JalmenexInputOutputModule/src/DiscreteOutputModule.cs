/*
 * Exports discrete-output pins to the host through MEF. The models, views and stored data for
 * these pins use the discrete-input types, with input filtering turned off, while the property
 * sheet is DiscreteOutputProperties. No host is kept, so Initialize has no effect.
 */
using System;
using System.ComponentModel.Composition;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.InputOutputModule.ElementProperties;
using Jalmenex.InputOutputModule.Models;
using Jalmenex.InputOutputModule.Presenters;
using Jalmenex.InputOutputModule.Serialization;
using Jalmenex.InputOutputModule.Views;
using Jalmenex.ProgrammableRelay;
using System.Text.Json;
using Jalmenex.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;
using Jalmenex.InputOutputModule.Properties;

namespace Jalmenex.InputOutputModule
{
    [Export(typeof(IInputOutputModule))]
    [ExportMetadata("ModuleName", "DiscreteOutputModule")]
    [ExportMetadata("Company", "Jalmenex-Moscow")]
    public sealed class DiscreteOutputModule : IInputOutputModule, IInOutModelFactory, IModelDeserializable<IModelInfo>
    {
        public string GroupName => Resources.Discrete;

        public IDynamicElementProperties CreateElementProperties(IDynamicElement dynamicElement, IModelInfo model)
        {
            // The model goes to the property sheet as a plain IModelInfo without a cast.
            return new DiscreteOutputProperties(model);
        }

        public void Initialize(IModuleHost host)
        {
        }

        public INodeContainer CreateNodeContainer(IModelInfo model)
        {
            // The model must be a DiscreteInputModel, as produced by CreateModel and Deserialize;
            // any other type makes the cast throw.
            return new DiscreteInputView(new DiscreteInputPresenter((DiscreteInputModel) model));
        }

        public string GetTypeName()
        {
            throw new System.NotImplementedException();
        }

        public System.Drawing.Image GetIcon()
        {
            throw new System.NotImplementedException();
        }
        public IModelInfo CreateModel(IInputOutputDescription inOutDescription)
        {
            // False is passed as the filtering flag, where the input module reads it from the
            // device description.
            return new DiscreteInputModel(inOutDescription.ParameterId, false);
        }
        public IModelInfo Deserialize(string data)
        {
            // A null string returns null instead of causing an ArgumentNullException from
            // JsonSerializer.
            return data == null ? null : InputOutputTranslator.From(JsonSerializer.Deserialize<DiscreteInputStoreModel>(data));
        }
    }
}
