/*
 * Holds a float constant together with a variable reference. Both are set through the constructor
 * and can be changed later through their setters.
 */
namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    internal sealed class PersistenceConstantOptionalVariableState
    {
        public float Constant { get; set; }

        public PersistenceVariable Variable { get; set; }

        public PersistenceConstantOptionalVariableState(
            float constant,
            PersistenceVariable variable)
        {
            Constant = constant;
            Variable = variable;
        }
    }
}
