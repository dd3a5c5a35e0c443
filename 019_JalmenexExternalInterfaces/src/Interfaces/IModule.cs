using System.Drawing;

namespace Jalmenex.ExternalInterfaces.Interfaces
{
    /// <summary>
    /// Defines base methods and properties for custom module.
    /// </summary>
    public interface IModule
    {
        /// <summary>
        /// Must be called with the host before the module creates any containers.
        /// </summary>
        void Initialize(IModuleHost host);
        /// <summary>
        /// Creates a view container for the model.
        /// </summary>
        INodeContainer CreateNodeContainer(IModelInfo model);
        string GetTypeName();
        Image GetIcon();
    }
}
