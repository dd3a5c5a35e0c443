using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ExternalInterfaces.Properties;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ExternalInterfaces.Validators
{
    /// <summary>
    /// Accepts a start register when the whole variable fits inside one of the allowed ranges. The
    /// first range that fits passes.
    /// </summary>
    public sealed class ModbusRegisterRangeValidator : BaseValidator<IRs485VariableInfo>
    {
        private readonly IEnumerable<(string Description, int StartRegister, int RegisterCount)> _validRanges;

        public ModbusRegisterRangeValidator(IEnumerable<(string Description, int StartRegister, int RegisterCount)> validRanges, BaseValidator<IRs485VariableInfo> next = null) : base(next)
        {
            _request = new Rs485Request(Rs485ValidatingParameter.Register);
            _validRanges = validRanges.ToList();
        }

        public ModbusRegisterRangeValidator(int startRegister, int registerCount, BaseValidator<IRs485VariableInfo> next = null)
                                           : this(new[] { (string.Empty, startRegister, registerCount) }, next) { }

        protected override bool IsValidValue(object newValue, IRs485VariableInfo owner, Action<string> errorCallback)
        {
            // For Bool the range count is divided by 16, so 64 allows 4. The other types the RS-485
            // variables take (Udint, Dint, Float) use the whole range; their register count is taken
            // off below. Any other type throws.
            int MaxRegisterCountByType(VariableType type, int max)
            {
                switch (type)
                {
                    case VariableType.Bool:
                        return max / 16;
                    case VariableType.Udint:
                    case VariableType.Dint:
                    case VariableType.Float:
                        return max;
                    default:
                        throw new NotSupportedException();
                }
            }

            // Offset of the last register the variable occupies. It is 0 for a one-register
            // variable.
            var ownerRegCount = owner.GetRegisterCount() - 1;
            var errors = new List<(string, int, int)>();
            foreach (var (description, startRegister, registerCount) in _validRanges)
            {
                var maxRegCount = MaxRegisterCountByType(owner.Type, registerCount);
                // Example: start 100, count 10, Udint over 2 registers gives offset 1, so starts
                // 100 to 108 pass. A uint with an int is worked out as long, so large input does not wrap.
                // Non-numeric or negative text fails every range.
                if (uint.TryParse(newValue.ToString(), out var result) &&
                    result >= startRegister &&
                    result + ownerRegCount <= startRegister + maxRegCount - 1)
                {
                    return true;
                }

                errors.Add((description, startRegister, maxRegCount));
            }

            errorCallback?.Invoke(string.Format(Resources.VariableAddressOutOfRange, string.Join(Environment.NewLine, GetErrorPart(errors, ownerRegCount))));
            return false;
        }

        /// <summary>
        /// The upper bound in the message is the last valid start, matching the check:
        /// 100+10-1-1=108. Range descriptions are shown only when there are several ranges.
        /// </summary>
        private static IEnumerable<string> GetErrorPart(IEnumerable<(string Description, int StartRegister, int RegisterCount)> errors, int offsetRegister)
        {
            var tupleList = errors.ToList();
            var isDescription = tupleList.Count > 1;
            return tupleList.Select(item => string.Format("  " + (isDescription ? "\"" + item.Description + "\" - " : string.Empty) + Resources.String3, item.StartRegister, item.StartRegister + item.RegisterCount - offsetRegister - 1));
        }
    }
}
