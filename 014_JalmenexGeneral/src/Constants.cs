/*
 * Shared string constants: a date-time format pattern, several section names, property names and a
 * macro description name. The private constructor prevents creating instances.
 */
namespace Jalmenex.General {
    public sealed class Constants {
        /// <summary>
        /// Two-digit day and month, an hour without a leading zero, then two-digit minutes and
        /// seconds, for example "05.03 9:07:02".
        /// </summary>
        public const string FormatTime = "dd.MM H:mm:ss";
        
        public const string NameSectionExportElements = "ExportElements";
        public const string NameSectionDeviceDescription = "DeviceDescription";
        public const string NameSectionConfiguration = "Configuration";
        public const string NameSectionVisuals = "Visuals";
        
        public const string PropertyValue = "Value";
        public const string PropertyValueType = "ValueType";

        public const string PropertyValueTime = "Time";
        public const string PropertyValueTimeOn = "TimeOn";
        public const string PropertyValueTimeOff = "TimeOff";

        public const string PropertyStorages = "Storages";
        
        public const string PropertyUsedRetain = "IsUseRetain";
        public const string PropertyAddress = "Address";

        public const string MacroDescriptionName = "macro";

        private Constants() {
        }
    }

}
