/*
 * Produces PersistenceImage items either for a whole visualization root or for given user screens,
 * and restores images from a PersistenceModel.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Tree.Models;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    internal interface IImageRepositorySerializer
    {
        IEnumerable<PersistenceImage> Serialize(IVisualizationRoot visualizationRoot);

        void Deserialize(PersistenceModel model);
        IEnumerable<PersistenceImage> SerializeByScreens(IEnumerable<UserScreenNode> screens);
    }
}
