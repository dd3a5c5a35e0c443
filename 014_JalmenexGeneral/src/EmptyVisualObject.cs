/*
 * Null-object IVisualObject shared through one instance. Building writes nothing and returns the
 * given address unchanged, so it takes no memory.
 */
using Jalmenex.General.Interfaces;

namespace Jalmenex.General {
    public sealed class EmptyVisualObject : IVisualObject {
        private static readonly IVisualObject _instance = new EmptyVisualObject();
        public static IVisualObject Instance {
            get { return _instance; }
        }

        private EmptyVisualObject() {

        }

        public int BuildToMemory(IDataWriter stream, int address) {
            return address;
        }
    }
}
