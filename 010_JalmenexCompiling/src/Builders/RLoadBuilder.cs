/*
 * Emits an RLoad variable block for the contract's Value, which is unboxed as int, so any other
 * boxed type throws; returns null.
 */
namespace Jalmenex.Compiling.Builders
{
    using Jalmenex.General;
    using Jalmenex.ProgrammableRelay;

    public static class RLoadBuilder
    {
        public static object Build(ProgramCode program, IBuilderContract ibc)
        {
            program.AddVariableBlockToCode((int) ibc.GetValueToBuilder("Value", program), FB.RLoad);
            return null;
        }
    }
}
