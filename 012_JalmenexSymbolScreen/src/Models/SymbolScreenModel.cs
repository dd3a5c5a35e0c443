/*
 * Holds the screen's backlight, brightness and contrast, and marks itself modified when a setter
 * actually changes a value. GetDeviceParameters turns the three settings into device parameters,
 * one per setting, and records a converter linking each parameter back to the matching property by
 * name. The presenter later runs those converters to copy edited parameter values into the model.
 * Snapshots copy the three values out and back in without touching the modified flag.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.SymbolScreen.Converters;
using Jalmenex.SymbolScreen.Enums;
using Jalmenex.SymbolScreen.Properties;

namespace Jalmenex.SymbolScreen.Models
{
    [Serializable]
    public sealed class SymbolScreenModel : IScreenModel
    {
        /// <summary>
        /// These strings must match the property names exactly, because the converters find the
        /// properties by reflection.
        /// </summary>
        private const string PropertyBacklightName = "BackLight";
        private const string PropertyBrightnessName = "Brightness";
        private const string PropertyContrastName = "Contrast";

        private bool _isModified;
        private readonly INodeContainerFactory _nodeContainerFactory;
        /// <summary>
        /// Defaults for a new model: 30-second backlight, brightness 70, contrast 50.
        /// </summary>
        private BackLight _backLight = BackLight.Active30Sec;
        private int _brightness = 70;
        private int _contrast = 50;

        /// <summary>
        /// Not serialized, so after deserialization this is null until GetDeviceParameters is
        /// enumerated again.
        /// </summary>
        [NonSerialized]
        private List<ParameterValueBaseConverter> _parameterValueConverters;

        public BackLight BackLight
        {
            get => _backLight;
            set
            {
                // Assigning the current value leaves the flag as it is, so the view echoing model
                // values back does not mark the model modified.
                if (_backLight != value)
                    _isModified = true;
                _backLight = value;
            }
        }

        public int Brightness
        {
            get => _brightness;
            set
            {
                if (_brightness != value)
                    _isModified = true;
                _brightness = value;
            }
        }

        public int Contrast
        {
            get => _contrast;
            set
            {
                if (_contrast != value)
                    _isModified = true;
                _contrast = value;
            }
        }

        public bool IsModified
        {
            get => _isModified;
            set => _isModified = value;
        }

        public IModelInfo ParentModelInfo => null;

        internal IEnumerable<ParameterValueBaseConverter> ParameterValueConverters => _parameterValueConverters;

        public SymbolScreenModel(INodeContainerFactory nodeContainerFactory)
        {
            _nodeContainerFactory = nodeContainerFactory;
        }

        public SymbolScreenModel(SymbolScreenSnapshot snapshot, INodeContainerFactory nodeContainerFactory)
        {
            // Unlike the other constructor, this one rejects a null factory; the fields are set
            // directly, so IsModified stays false.
            _nodeContainerFactory = nodeContainerFactory ?? throw new ArgumentNullException(nameof(nodeContainerFactory));
            _backLight = snapshot.BackLight;
            _brightness = snapshot.Brightness;
            _contrast = snapshot.Contrast;
        }

        public SymbolScreenSnapshot CreateSnapshot()
        {
            return new SymbolScreenSnapshot(_backLight, _brightness, _contrast);
        }

        public INodeContainer CreateNodeContainer(IModuleHost host)
        {
            return _nodeContainerFactory.CreateNodeContainer(this, host);
        }

        public IList<IModelInfo> GetModelChildren()
        {
            return new List<IModelInfo>();
        }
        public IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
        {
            // The iterator body runs lazily, so the list is reset and filled only while the
            // sequence is enumerated; stopping early leaves fewer converters.
            if (_parameterValueConverters == null) _parameterValueConverters = new List<ParameterValueBaseConverter>();
            else _parameterValueConverters.Clear();

            var result = parameterFactory.Create("LCd.t", typeof(byte), -1, Resources.Backlight, false);
            // The enum's number is written, so Active30Sec gives "2".
            result.Value = ((byte)_backLight).ToString(CultureInfo.InvariantCulture);
            _parameterValueConverters.Add(new EnumValueConverter(result, this, PropertyBacklightName));
            yield return result;

            result = parameterFactory.Create("LCd.L", typeof(byte), -1, Resources.Brightness, false);
            // In an unchecked context the int is narrowed to byte: 70 gives "70", but 300 would
            // give "44".
            result.Value = ((byte)_brightness).ToString(CultureInfo.InvariantCulture);
            _parameterValueConverters.Add(new ByteValueConverter(result, this, PropertyBrightnessName));
            yield return result;

            result = parameterFactory.Create("LCd.C", typeof(byte), -1, Resources.Contrast, false);
            result.Value = ((byte)_contrast).ToString(CultureInfo.InvariantCulture);
            _parameterValueConverters.Add(new ByteValueConverter(result, this, PropertyContrastName));
            yield return result;
        }
    }


    public sealed class SymbolScreenSnapshot
    {
        public BackLight BackLight { get; }

        public int Brightness { get; }

        public int Contrast { get; }

        public SymbolScreenSnapshot(BackLight backLight, int brightness, int contrast)
        {
            BackLight = backLight;
            Brightness = brightness;
            Contrast = contrast;
        }
    }
}
