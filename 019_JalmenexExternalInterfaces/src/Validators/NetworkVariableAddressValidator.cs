/*
 * Checks a network variable's register against the device's other variables. The address is
 * rejected when an overlapping variable would conflict with it. Overlap is decided by register
 * spans, or by register and bit when both variables are coils. The check returns true only when no
 * such variable exists.
 */
using System;
using System.Linq;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ExternalInterfaces.Validators
{
    /// <summary>
    /// Валидатор адреса сетевой переменной.
    /// </summary>
    public sealed class NetworkVariableAddressValidator : BaseValidator<IRs485VariableInfo>
    {
        #region constructor
        /// <summary>
        /// Создаёт объект.
        /// </summary>
        /// <param name="next">Следующий валидатор в цепочке.</param>
        public NetworkVariableAddressValidator(BaseValidator<IRs485VariableInfo> next = null) : base(next)
        {
            _request = new Rs485Request(Rs485ValidatingParameter.Address);
        }
        #endregion

        protected override Boolean IsValidValue(Object newValue, IRs485VariableInfo owner, Action<String> errorCallback)
        {
            // Unboxing needs the value to be a boxed UInt32. Any other type throws
            // InvalidCastException.
            var newRegister = (UInt32)newValue;

            // The two conditions reduce to this rule: an overlapping variable conflicts when it
            // has the same read function, or when both variables have a write function other than
            // WriteNone. Two read-only variables with different read functions may share
            // registers.
            return
                !owner.GetDeviceModelInfo().GetDeviceVariables()
                    .Where(item => item != owner && IsIntersects(newRegister, owner, owner.Bit, item))
                    .Where(
                        item =>
                        (item.ReadFunction == owner.ReadFunction || item.WriteFunction != Rs485WriteFunction.WriteNone || owner.WriteFunction != Rs485WriteFunction.WriteNone) &&
                        (item.ReadFunction == owner.ReadFunction || item.WriteFunction == owner.WriteFunction ||
                         (item.WriteFunction != Rs485WriteFunction.WriteNone && owner.WriteFunction != Rs485WriteFunction.WriteNone)))
                    .Any();
        }

        private static Boolean IsIntersects(UInt32 newRegister, IRs485VariableInfo owner, UInt32 newBit, IModbusDeviceVariable var2)
        {
            var newSize = owner.GetRegisterCount();
            var oldSize = var2.GetRegisterCount();

            var oldRegister = var2.Register;

            // Two coils clash only on the same register and bit. The bit compared is the owner's
            // current Bit.
            if (owner.Type == VariableType.Coil && var2.Type == VariableType.Coil)
            {
                return newRegister == oldRegister && newBit == var2.Bit;
            }

            // This is an inclusive span overlap. For example, a new register 10 of size 2 covers
            // 10 to 11, so an existing variable at 11 overlaps it.
            return oldRegister >= newRegister && oldRegister <= newRegister + newSize - 1 ||
                   newRegister >= oldRegister && newRegister <= oldRegister + oldSize - 1;
        }
    }
}
