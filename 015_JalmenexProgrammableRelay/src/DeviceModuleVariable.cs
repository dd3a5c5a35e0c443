using Jalmenex.ProgrammableRelay.Interfaces;

namespace Jalmenex.ProgrammableRelay
{
	/// <summary>
	/// Переменная модуля расширения
	/// </summary>
    public sealed class DeviceModuleVariable : BaseVariable
    {
        private readonly IDeviceModuleInfo _moduleInfo;
        /// <summary>
        /// Position of this variable inside the module's structure, as given to the constructor and
        /// never changed afterwards.
        /// </summary>
        private readonly int _offsetInStructure;
        private readonly VariableInputOutputType _inputOutputType;
        
        /// <summary>
        /// Смещение переменной в структуре
        /// </summary>
        public int OffsetInStructure
        {
            get { return _offsetInStructure; }
        } 
        /// <summary>
        /// Модуль расширения
        /// </summary>
        public IDeviceModuleInfo ModuleInfo
        {
            get { return _moduleInfo; }
        }
        /// <summary>
        /// Тип переменной - вход-выход
        /// </summary>
        public VariableInputOutputType InputOutputType
        {
            get { return _inputOutputType; }
        }

        /// <summary>
        /// Создать экземпляр класса
        /// </summary>
        /// <param name="moduleInfo">модуль расширения</param>
        /// <param name="template">шаблон переменной</param>
        /// <param name="variableId">идентификатор переменной</param>
        /// <param name="offsetInStructure">смещение переменной в структуре</param>
        /// <param name="inputOutputType">Тип переменной - вход-выход</param>
        public DeviceModuleVariable(IDeviceModuleInfo moduleInfo, VariableTemplate template, int variableId, int offsetInStructure, VariableInputOutputType inputOutputType)
            : base(template, variableId)
        {
            _moduleInfo = moduleInfo;
            _offsetInStructure = offsetInStructure;
            _inputOutputType = inputOutputType;
        }
    }
}
