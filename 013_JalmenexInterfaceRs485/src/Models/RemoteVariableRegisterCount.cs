/*
 * Register counts for remote variables, in which Lng32 takes a count given at construction. For
 * example, with 4, Float gives 2, Lng32 gives 4, Boolean, Byte and Short give 1, and any other
 * type gives 0.
 */
using System.Collections.Generic;
using Jalmenex.ProgrammableRelay;


namespace Jalmenex.InterfaceRs485.Models
{
    [System.Serializable]
    public sealed class RemoteVariableRegisterCount : BaseVariableRegisterCount
    {
        readonly int _longRegisterCount;

        public RemoteVariableRegisterCount(int longRegisterCount)
        {
            // Kept without a range check, so a zero or negative count is returned for Lng32 as
            // given.
            _longRegisterCount = longRegisterCount;
        }

        public override int GetRegisterCount(VariableType variableType)
        {
            switch (variableType)
            {
                case VariableType.Float:
                    return 2;
                case VariableType.Lng32:
                    return _longRegisterCount;
                case VariableType.Boolean:
                case VariableType.Byte:
                case VariableType.Short:
                    return 1;
                default:
                    return 0;
            }
        }

        protected override IEnumerable<object> GetEqualityAttributes()
        {
            // The long register count is the only equality attribute.
            yield return _longRegisterCount;
        }
    }
}
