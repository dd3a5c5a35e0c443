/*
 * Tree folder node type with no members beyond those of BaseTreeNodeModel.
 */
namespace Jalmenex.LibraryGraphDisplay.Models.Tree
{
    public class SystemScreensFolderModel : BaseTreeNodeModel
    {
    }
}
