/*
 * Links a dynamic input/output model to its element and to a device description, so that changing
 * the mode parameter keeps the element's port type in step. Both mode methods find this model's
 * description by identificator and then find the parameter whose id is the description's mode
 * parameter id. The parameter map turns mode values into variable types and back. Serialize writes
 * the model as JSON through the store-model translator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.InputOutputModule.Models;
using Jalmenex.InputOutputModule.Serialization;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;

namespace Jalmenex.InputOutputModule.ElementProperties
{
    [Serializable]
    internal sealed class DynamicInputOutputProperties : BaseElementProperties, IDynamicContainerProperty, IModelSerializable
    {
        #region [ Member(s) ]

        /// <summary>
        /// Set only by the constructor that takes arguments; the parameterless constructor leaves
        /// this field and _element null.
        /// </summary>
        private readonly DynamicInputOutputModel _model;
        private IDynamicElement _element;

        /// <summary>
        /// Not restored by serialization, so it is null on a deserialized instance;
        /// UpdateModeParameterByPinType sets it once.
        /// </summary>
        [NonSerialized]
        private IUpdateStoreModelService _storeModelsUpdater;

        #endregion

        #region [ Constructor(s) ]

        public DynamicInputOutputProperties() { }

        public DynamicInputOutputProperties(DynamicInputOutputModel model, IDynamicElement element)
        {
            _model = model;
            _element = element;
        }

        #endregion

        #region [ Public Propertie(s) ]

        /// <summary>
        /// Комментарий к элементу
        /// </summary>
        public override string Comment
        {
            get { return _model.Comment; }
            set { _model.Comment = value; }
        }

        public override IModelInfo Model
        {
            get { return _model; }
        }

        public override IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<IParameterModel> GetParameterModels()
        {
            return _model.ParameterModels;
        }

        public bool ContainsParameter(int id)
        {
            // True when any model of type ParameterModel has this unique id; parameter models of
            // other types are ignored.
            return _model.ParameterModels.OfType<ParameterModel>().Any(item => item.ParameterDescriptor.UniqueId == id);
        }

        public ValidationResult SetModeParameterValue(int id, object value, DeviceDescription deviceDescription)
        {
            try
            {
                InputOutputDescription inputOutputDescription = GetInputOutputDescriptionFrom(deviceDescription);
                // Ids other than the mode parameter id are accepted without any change, so only
                // the mode parameter is handled here.
                if (!Equals(inputOutputDescription.ModeParamId, id))
                    return ValidationResult.SuccessResult;

                if (inputOutputDescription.ParameterMap == null)
                    throw new InvalidOperationException(nameof(inputOutputDescription.ParameterMap));

                var modeParameterModel = this.GetModeParameterModel(inputOutputDescription);
                // The new and the current mode values are both mapped to variable types, and a
                // value the map does not know throws. The port type changes only when the two
                // types differ, so switching between two modes of the same type keeps the port.
                var newVariableType = inputOutputDescription.ParameterMap.GetTypeByModeValue(value.ToString())
                                      ?? throw new InvalidOperationException(nameof(inputOutputDescription.ParameterMap));
                var currentVariableType = inputOutputDescription.ParameterMap.GetTypeByModeValue(modeParameterModel.ParameterValue.ToString())
                                          ?? throw new InvalidOperationException(nameof(inputOutputDescription.ParameterMap));

                if (newVariableType != currentVariableType)
                    _element.SetPortType(newVariableType);

                // Stored only after the port type change has succeeded, so a failure keeps the old
                // value.
                modeParameterModel.ParameterValue = value;
                return ValidationResult.SuccessResult;
            }
            catch (Exception ex)
            {
                // Any exception raised above becomes a failed result with its message instead of
                // propagating.
                return new ValidationResult(false, ex.Message);
            }
        }

        public void UpdateModeParameterByPinType(IUpdateStoreModelService updater, DeviceDescription deviceDescription)
        {
            // The updater can be supplied only once per instance. It is stored before the early
            // returns below, so any later call throws even when nothing was written.
            if (_storeModelsUpdater != null)
                throw new InvalidOperationException(nameof(this._storeModelsUpdater));

            _storeModelsUpdater = updater;

            var inputOutputDescription = this.GetInputOutputDescriptionFrom(deviceDescription);

            var modeParameterModel = this.GetModeParameterModel(inputOutputDescription);

            if (modeParameterModel == null)
                return;

            // Only a mode parameter that has no value yet is filled in; an existing value is left
            // alone.
            if (modeParameterModel.ParameterValue != null)
                return;

            // Отображаем параметр, который совпадает с типом пина
            var parameterValue = inputOutputDescription.ParameterMap.GetFirstValueByType(inputOutputDescription.PinType);

            // Пишем в StoreModel то значение, которое совпадает с типом пина
            _storeModelsUpdater.Update(inputOutputDescription.ContainerName, modeParameterModel.ParameterDescriptor.UniqueId,
                modeParameterModel.ParameterDescriptor.PropertyName, parameterValue);

            // The store model is written first and the in-memory parameter second, both with the
            // first mode value the map gives for the pin type.
            modeParameterModel.ParameterValue = parameterValue;
        }

        public InputOutputIdentificator GetInputOutputIdentificator()
        {
            return _model.InputOutputIdentificator;
        }

        public override void OnDeserialized(IDynamicElement parentElement)
        {
            base.OnDeserialized(parentElement);
            _element = parentElement;
        }

        public string Serialize()
        {
            return JsonSerializer.Serialize(InputOutputTranslator.To(_model), typeof(DynamicInputOutputStoreModel));
        }

        #endregion

        #region [ Private Method(s) ]

        private InputOutputDescription GetInputOutputDescriptionFrom(DeviceDescription deviceDescription)
        {
            // Searches inputs and outputs together. Throws InvalidOperationException when no
            // description matches the identificator, and SingleOrDefault also throws when more
            // than one matches.
            return deviceDescription.InputDescriptions
                .Concat(deviceDescription.OutputDescriptions)
                .OfType<InputOutputDescription>()
                .SingleOrDefault(item => item.Equals(_model.InputOutputIdentificator)) ?? throw new InvalidOperationException();
        }

        private ParameterModel GetModeParameterModel(InputOutputDescription inputOutputDescription)
        {
            // Returns null when no ParameterModel has the mode parameter id.
            return _model.ParameterModels.OfType<ParameterModel>()
                .FirstOrDefault(item => item.ParameterDescriptor.UniqueId == inputOutputDescription.ModeParamId);
        }

        #endregion
    }
}
