using Nevron.Diagram;

namespace Jalmenex.ExternalInterfaces
{
    public interface IDocumentFactories
    {
        void SetInitializatorLibraryFactory(LibraryBaseFactory factory);
        void SetInputsOutputsFactory(InputsOutputsBaseFactory factory);
        void SetSerializator(ISerializator serializator);
    }

    
    public interface IElementState
    {
        /// <summary>
        /// Takes the values pushed by CreateStateMemento, so they must be popped in the reverse of
        /// that push order.
        /// </summary>
        void SetStateMemento(ElementStateMemento memento);
        ElementStateMemento CreateStateMemento();

        /// <summary>
        /// StateCommand and SaverElementState save the referenced elements with this one;
        /// SetState pops what GetState pushed, in reverse order.
        /// </summary>
        System.Collections.Generic.IEnumerable<IElementState> GetReferenceElements();
        void GetState(System.Collections.Generic.Stack<object> stack);
        void SetState(System.Collections.Generic.Stack<object> stack);
    }


    public interface ISerializator
    {
        bool Serialize(NDrawingDocument document);
    }
}
