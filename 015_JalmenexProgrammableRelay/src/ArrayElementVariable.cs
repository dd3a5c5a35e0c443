/*
 * Concrete variable for one array element, adding nothing to BaseVariable beyond exposing its two
 * constructors.
 */
namespace Jalmenex.ProgrammableRelay
{
    public sealed class ArrayElementVariable : BaseVariable
    {
        public ArrayElementVariable(VariableTemplate template) : base(template)
        {
        }

        public ArrayElementVariable(VariableTemplate template, int id) : base(template, id)
        {
        }
    }
}
