/*
 * Checks that a proposed start register places the whole variable inside at least one configured
 * register range. A variable that spans several registers must fit its last register too. The
 * first range that fits makes the value valid. If none fits, each range is recorded with its
 * effective length. A single message then lists each range's allowed start addresses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ExternalInterfaces.Properties;

namespace Jalmenex.ExternalInterfaces.Validators
{
    /// <summary>
    /// Валидатор адреса сетевой переменной для контроллера ПЛК110/ПЛК210/ПКР110.
    /// </summary>
    public sealed class ModbusRegisterValidator : BaseValidator<IRs485VariableInfo>
    {
        #region prop
        /// <summary>
        /// Each tuple holds a range name, its first register and its register count.
        /// </summary>
        private readonly List<Tuple<String, Int32, Int32>> _validRanges;
        #endregion

        #region constructor
        /// <summary>
        /// Создаёт объект.
        /// </summary>
        /// <param name="validRanges">Список диапазонов переменных прибора.</param>
        /// <param name="next">Следующий валидатор в цепочке.</param>
        public ModbusRegisterValidator(IEnumerable<Tuple<String, Int32, Int32>> validRanges, BaseValidator<IRs485VariableInfo> next = null)
            : base(next)
        {
            // The base IsValid runs this check only for Register requests.
            _request = new Rs485Request(Rs485ValidatingParameter.Register);
            _validRanges = validRanges.ToList();
        }

        /// <summary>
        /// Создаёт объект.
        /// </summary>
        /// <param name="startRegister">Начальный регистра диапазона.</param>
        /// <param name="registerCount">Количество ргистров в диапазоне.</param>
        /// <param name="next">Следующий валидатор в цепочке.</param>
        public ModbusRegisterValidator(Int32 startRegister, Int32 registerCount, BaseValidator<IRs485VariableInfo> next = null)
            : this(new[] { new Tuple<String, Int32, Int32>(String.Empty, startRegister, registerCount) }, next)
        {
        }
        #endregion

        #region override funcs
        protected override Boolean IsValidValue(Object newValue, IRs485VariableInfo owner, Action<String> errorCallback)
        {
            // The offset is the number of extra registers the variable occupies. For example, a
            // variable two registers wide has offset 1.
            var offsetRegister = owner.GetRegisterCount() - 1;

            var errorRanges = new List<Tuple<String, Int32, Int32>>();

            foreach (var range in _validRanges)
            {
                var startRegister = range.Item2;
                // When the device runs in Coils mode and the variable is a Coil, the range count
                // is divided by 16. For example, 160 becomes 10.
                var count = (owner.GetDeviceModelInfo().Mode == Rs485VariableMode.Coils && owner.Type == VariableType.Coil) ? range.Item3 / 16 : range.Item3;

                UInt32 newRegister;
                // Проверяем лежит ли переменная в диапазоне
                if (UInt32.TryParse(newValue.ToString(), out newRegister) &&
                    newRegister >= startRegister &&
                    newRegister + offsetRegister < startRegister + count)
                {
                    return true;
                }
                // The stored count is the adjusted one, so the message matches what was checked.
                errorRanges.Add(new Tuple<String, Int32, Int32>(range.Item1, range.Item2, count));
            }

            //~ Формируем текст ошибки
            if (errorCallback != null)
            {
                errorCallback(String.Format(Resources.VariableAddressOutOfRange, String.Join(Environment.NewLine, GetErrorPart(errorRanges, offsetRegister))));
            }

            return false;
        }

        private static IEnumerable<String> GetErrorPart(IEnumerable<Tuple<String, Int32, Int32>> errors, Int32 offsetRegister)
        {
            var exceptions = errors.ToList();

            // Range names are shown only when there is more than one range. This lets the
            // single-range constructor with its empty name print bare bounds.
            var isDescription = exceptions.Count > 1;

            // The upper bound is the last allowed start register, start + count - offset - 1. For
            // example, 0 + 100 - 1 - 1 = 98.
            return exceptions.Select(item => String.Format("  " + (isDescription ? "\"" + item.Item1 + "\" - " : String.Empty) + Resources.String3, item.Item2, item.Item2 + item.Item3 - offsetRegister - 1));
        }
        #endregion
    }
}
