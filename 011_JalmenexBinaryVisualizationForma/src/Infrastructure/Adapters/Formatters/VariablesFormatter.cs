using System;
using System.Collections.Generic;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    /// <summary>
    /// форматтер групп переменных
    /// </summary>
    internal class VariablesFormatter:IObjectFormatter<IVariable>
    {
        /// <summary>
        /// менеджер видимых бинарных объектов
        /// </summary>
        private readonly ICommonVisualizationEntitiesManager _variableManager;

        /// <summary>
        /// калькулятор смещений адресов для бинарного формата .otp
        /// </summary>
        private readonly IMemoryAddressCalculator _memoryCalc;

        /// <summary>
        /// получатель id типов бинарных объектов
        /// </summary>
        private readonly IVisualizationTypesRepository _idRepository;

        /// <summary>
        /// справочник обозначений типов переменных для бинарного формата .otp
        /// </summary>
        private readonly IDictionary<VariableType, byte> _varTypeIdTable;

        /// <summary>
        /// конструктор форматтера групп переменных
        /// </summary>
        /// <param name="variableManager">менеджер видимых бинарных объектов</param>
        /// <param name="memoryCalc">калькулятор смещений адресов для бинарного формата .otp</param>
        /// <param name="idRepository">получатель id типов бинарных объектов</param>
        /// <param name="varTypeIdTable">справочник обозначений типов переменных для бинарного формата .otp</param>
        public VariablesFormatter(ICommonVisualizationEntitiesManager variableManager, IMemoryAddressCalculator memoryCalc, IVisualizationTypesRepository idRepository, IDictionary<VariableType, byte> varTypeIdTable)
        {
            // The type table is the only dependency stored without a null check.
            _variableManager = variableManager ?? throw new ArgumentNullException(nameof(variableManager));
            _memoryCalc = memoryCalc ?? throw new ArgumentNullException(nameof(memoryCalc));
            _idRepository = idRepository ?? throw new ArgumentNullException(nameof(idRepository));
            _varTypeIdTable = varTypeIdTable;

        }


        /// <summary>
        /// конвертация группы переменных в бинарный формат .otp
        /// </summary>
        /// <param name="variable">конвертируемая группа переменных</param>
        /// <returns>объект FormatObject, представляющий бинарный формат .otp для конвертированной группы переменных</returns>
        public FormatObject MakeFormattedObject(IVariable variable)
        {
            // An empty variable is given the offset ushort.MaxValue (65535) instead of a computed
            // address.
            ushort offset = variable.IsEmpty
                ? ushort.MaxValue
                : _memoryCalc.GetVariableOffset(variable);

            // Every variable type must be in the type table, or the indexer throws
            // KeyNotFoundException. The attribute type ids are looked up by the names
            // "Variable"/"Type" and "Variable"/"Offset".
            List<FormatAttribute> attributes = new List<FormatAttribute>()
            {
                new FormatAttribute(_idRepository.GetAttributeTypeId("Variable", "Type"),
                    25,
                    new[] {_varTypeIdTable[variable.Type]}),

                new FormatAttribute(_idRepository.GetAttributeTypeId("Variable", "Offset"),
                    33,
                    BitConverter.GetBytes(offset))
            };

            // The variable's object id comes from the manager for its Id, so it consumes no
            // generator id.
            return new FormatObject(new List<FormatObject>(), attributes,
                _idRepository.GetObjectTypeId("Variable"), _variableManager.GetVariableId(variable.Id));
        }
    }
}
