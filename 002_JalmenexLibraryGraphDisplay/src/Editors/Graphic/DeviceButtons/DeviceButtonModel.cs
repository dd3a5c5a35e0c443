using System;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic.DeviceButtons
{
    /// <summary>
    /// A hardware button of the device on a user screen: its id on the device, title and picture
    /// come from the device's editor configuration; its short click, long click and pressed action
    /// groups are what the simulator runs and the device image carries.
    /// </summary>
    [Serializable]
    public class DeviceButtonModel : ControlModel, IDeviceButton
    {
        public DeviceButtonModel(int idOnDevice, string title, string imagePath)
            : base(nameof(DeviceButtonModel), title, new PropertyCollection(new[]
            {
                new PropertyActionGroup("ShortClick", VariableType.None) { DisplayName = Resources.DeviceButtonShortClickPropertyName },
                new PropertyActionGroup("LongClick", VariableType.None) { DisplayName = Resources.DeviceButtonLongClickPropertyName },
                new PropertyActionGroup("Pressed", VariableType.None) { DisplayName = Resources.DeviceButtonPressedPropertyName }
            }))
        {
            IdOnDevice = idOnDevice;
            ImagePath = imagePath;
        }

        public int IdOnDevice { get; }

        public string ImagePath { get; }

        /// <summary>
        /// A button counts as set once one of its properties differs from its default.
        /// </summary>
        public bool IsNotSet => _propList.All(property => property.IsValueDefault());

        /// <summary>
        /// Takes over the values of the properties of the same name (a button restored from a
        /// project).
        /// </summary>
        IEnumerable<IElementProperty> IDeviceButton.Properties
        {
            get => Properties;
            set
            {
                foreach (var saved in value)
                {
                    GetProperty(saved.Name)?.SetValue(saved.Value, false, true);
                }
            }
        }

        public override object Clone()
        {
            var clone = new DeviceButtonModel(IdOnDevice, _title, ImagePath);
            ((IDeviceButton)clone).Properties = Properties;
            return clone;
        }
    }
}
