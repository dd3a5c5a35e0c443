/*
 * Program contract returning an int for a given input or output number.
 */
namespace Jalmenex.General
{
    public interface IProgram
    {
        int GetInput(int inputNo);

        int GetOutput(int outputNo);
    }
}
