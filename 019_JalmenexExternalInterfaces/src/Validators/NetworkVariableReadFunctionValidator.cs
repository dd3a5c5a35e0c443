using System;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ProgrammableRelay;
using System.Linq;

namespace Jalmenex.ExternalInterfaces.Validators
{
    /// <summary>
    /// Валидатор чтения сетевого параметра.
    /// </summary>
    public sealed class NetworkVariableReadFunctionValidator : BaseValidator<IRs485VariableInfo>
    {
        private readonly NetworkVariableFunctionManager _functionManager;

        #region c`tor
        /// <summary>
        /// Создаёт объект.
        /// </summary>
        /// <param name="functionManager">Менеджер функций сетевых переменных.</param>
        /// <param name="next">Следующий валидатор в цепочке.</param>
        public NetworkVariableReadFunctionValidator(NetworkVariableFunctionManager functionManager, BaseValidator<IRs485VariableInfo> next = null)
            : base(next)
        {
            _request = new Rs485Request(Rs485ValidatingParameter.ReadFunction);
            _functionManager = functionManager;
        }

        protected override Boolean IsValidValue(Object newValue, IRs485VariableInfo owner, Action<String> errorCallback)
        {
            var newReadFunction = (Rs485ReadFunction)newValue;
            // Если выбранная функция чтения отсутствует в списке функций, поддерживаемых устройством, то возвращаем ошибку проверки
            return _functionManager.GetReadFunctions(owner.Type).Any(f => f == newReadFunction);
        }
        #endregion
    }
}
