/*
 * Contract that yields a named property value for a given program, plus an int id.
 */
namespace Jalmenex.General
{
    public interface IBuilderContract
    {
        object GetValueToBuilder(string nameProperty, IProgram program);

        int IdFB { get; }
    }
}
