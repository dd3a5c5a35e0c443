using System;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ProgrammableRelay;
using System.Linq;

namespace Jalmenex.ExternalInterfaces.Validators
{
    /// <summary>
    /// Валидатор записи сетевого параметра.
    /// </summary>
    public sealed class NetworkVariableWriteFunctionValidator : BaseValidator<IRs485VariableInfo>
    {
        private readonly NetworkVariableFunctionManager _functionManager;

        #region c`tor
        /// <summary>
        /// Создаёт объект.
        /// </summary>
        /// <param name="functionManager">Менеджер функций сетевых переменных.</param>
        /// <param name="next">Следующий валидатор в цепочке.</param>
        public NetworkVariableWriteFunctionValidator(NetworkVariableFunctionManager functionManager, BaseValidator<IRs485VariableInfo> next = null)
            : base(next)
        {
            _request = new Rs485Request(Rs485ValidatingParameter.WriteFunction);
            _functionManager = functionManager;
        }

        protected override Boolean IsValidValue(Object newValue, IRs485VariableInfo owner, Action<String> errorCallback)
        {
            var newWriteFunction = (Rs485WriteFunction)newValue;
            // Если выбранная функция записи отсутствует в списке функций, поддерживаемых устройством, то возвращаем ошибку проверки
            return _functionManager.GetWriteFunctions(owner.Type).Any(f => f == newWriteFunction);
        }
        #endregion
    }
}
