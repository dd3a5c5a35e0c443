/*
 * Abstract base for factories that give the generator its device-specific parts. It stores the
 * device description passed to the protected constructor. From that description it builds program
 * descriptors. Subclasses must supply the input/output variable source and the memory pool
 * factory.
 */
using Jalmenex.ProgrammableRelay.Algorithm;
using Jalmenex.ProgrammableRelay.Structures;

namespace Jalmenex.ProgrammableRelay.Factories
{
    /// <summary>
    /// Произвоидтель параметров генератора
    /// </summary>
    public abstract class GeneratorParametersFactory
    {
        protected readonly DeviceDescription _deviceDescription;

        /// <summary>
        /// Описание устройства
        /// </summary>
        public DeviceDescription DeviceDescription
        {
            get { return _deviceDescription; }
        }

        /// <summary>
        /// Создание экземпляра класса
        /// </summary>
        /// <param name="deviceDescription">Описание устройства</param>
        protected GeneratorParametersFactory(DeviceDescription deviceDescription)
        {
            _deviceDescription = deviceDescription;
        }

        /// <summary>
        /// Создание дескриптора программы
        /// </summary>
        internal ProgramDescriptor CreateProgramDescriptor()
        {
            // Each call builds a new descriptor from the same stored description.
            return new ProgramDescriptor(_deviceDescription);
        }

        /// <summary>
        /// The ID manager is passed per call rather than stored, so callers choose which counter
        /// the source uses.
        /// </summary>
        internal abstract InOutSourceVariables CreateIOVariablesSource(ManagerVariableId managerId);
        internal abstract MemoryPoolFactory CreateMemoryPoolFactory();
    }
}
