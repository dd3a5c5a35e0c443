/*
 * Implements the image serializer contract as a no-op. Both serialize methods return a new empty
 * list whatever they are given, and deserialization leaves the model and any repository untouched.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Tree.Models;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    internal class EmptySerializer : IImageRepositorySerializer
    {
        public IEnumerable<PersistenceImage> Serialize(IVisualizationRoot visualizationRoot)
        {
            return new List<PersistenceImage>();
        }
        public void Deserialize(PersistenceModel model) { }

        public IEnumerable<PersistenceImage> SerializeByScreens(IEnumerable<UserScreenNode> screens)
        {
            return new List<PersistenceImage>();
        }
    }
}
