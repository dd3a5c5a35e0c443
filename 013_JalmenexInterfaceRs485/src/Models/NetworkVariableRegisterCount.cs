using System.Collections.Generic;
using Jalmenex.ProgrammableRelay;


namespace Jalmenex.InterfaceRs485.Models
{
    [System.Serializable]
    public sealed class NetworkVariableRegisterCount : BaseVariableRegisterCount
    {
        /// <summary>
        /// Float and Lng32 take two registers. Boolean, Byte and Short take one each. Any other type
        /// takes zero.
        /// </summary>
        public override int GetRegisterCount(VariableType variableType)
        {
            switch (variableType)
            {
                case VariableType.Float:
                case VariableType.Lng32:
                    return 2;
                case VariableType.Boolean:
                case VariableType.Byte:
                case VariableType.Short:
                    return 1;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// No fields, so every instance of this class yields the same equality attributes.
        /// </summary>
        protected override IEnumerable<object> GetEqualityAttributes()
        {
            yield break;
        }
    }
}
