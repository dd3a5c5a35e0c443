/*
 * Defines a visualization tree: its root node list, selected nodes, toolbar commands, a default
 * tree and page, and saving and loading as bytes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Jalmenex.General.Interfaces
{
    public interface IVisualizationTree 
    {
        ICollection<ITreeNodeDescription> SelectedNodeDescriptions { get; set; }
        BindingList<ITreeNodeDescription> TreeNodeDescriptions { get; }
        IEnumerable<ICommandDescription> GetToolbarCommands();

        /// <summary>
        /// The toolbar commands a module hands the tree (the graphic displays' module).
        /// </summary>
        List<ICommandDescription> ToolbarCommands { get; }
        void LoadDefaultTree();        
        IEnumerable<byte> Serialize();
        /// <summary>
        /// The surrogate selector lets the caller choose how types in the byte data are
        /// deserialized.
        /// </summary>
        void Deserialize(IEnumerable<byte> data, ISurrogateSelector surrogateSelector);
        void ShowDefaultPage();
    }
}
