/*
 * A serializer that does nothing, used where no image data should be written or read. Both
 * serialize methods return a new empty list on every call, and Deserialize ignores its model.
 */
using System.Collections.Generic;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Tree.Models;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    internal class EmptySerializer : IImageRepositorySerializer
    {
        public IEnumerable<PersistenceImage> Serialize(
            IVisualizationRoot visualizationRoot)
        {
            return new List<PersistenceImage>();
        }

        public void Deserialize(
            PersistenceModel model)
        {
        }

        public IEnumerable<PersistenceImage> SerializeByScreens(IEnumerable<UserScreenNode> screens)
        {
            return new List<PersistenceImage>();
        }
    }
}
