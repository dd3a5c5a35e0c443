/*
 * Object whose state can be captured into a StateMemento and set back from one.
 */
namespace Jalmenex.ExternalInterfaces
{
    public interface IMementoOriginator
    {
        void SetStateMemento ( StateMemento memento );
        StateMemento CreateStateMemento ();
    }
}
