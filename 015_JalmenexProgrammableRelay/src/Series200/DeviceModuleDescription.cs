/*
 * A plain settable record of five strings: library, module factory, device, parameters factory and
 * sync-area factory. Each property only reads and writes its own private field, with no
 * validation, so null or empty values pass through unchanged.
 */
namespace Jalmenex.ProgrammableRelay.Series200
{
    public sealed class DeviceModuleDescription
    {
        private string _library;
        /// <summary>
        /// Библиотека
        /// </summary>
        public string Library
        {
            get => _library;
            set => _library = value;
        }

        /// <summary>
        /// This field backs ModuleFactory despite its name; no property here is called ClassName.
        /// </summary>
        private string _className;
        /// <summary>
        /// Фабрика
        /// </summary>
        public string ModuleFactory
        {
            get => _className;
            set => _className = value;
        }

        private string _hardwareDev;
        /// <summary>
        /// Устройство
        /// </summary>
        public string HardwareDev
        {
            get => _hardwareDev;
            set => _hardwareDev = value;
        }

        private string _parametersFactory;
        /// <summary>
        /// Фабрика параметров модуля
        /// </summary>
        public string ParametersFactory
        {
            get => _parametersFactory;
            set => _parametersFactory = value;
        }

        private string _syncAreaFactory;
        /// <summary>
        /// Фабрика области синхронизации
        /// </summary>
        public string SyncAreaFactory
        {
            get => _syncAreaFactory;
            set => _syncAreaFactory = value;
        }
    }
}
