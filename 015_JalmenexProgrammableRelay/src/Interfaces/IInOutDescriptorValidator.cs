/*
 * One step in a chain of checks on an InOutDescription.
 */
namespace Jalmenex.ProgrammableRelay.Interfaces
{
    public interface IInOutDescriptorValidator
    {
        void Validate(InOutDescription description);
    }
}
