/*
 * Converts controls, user groups and user screens to strings and back. Each Serialize overload
 * pairs with one Deserialize method: controls with DeserializeControls, groups with
 * DeserializeGroups, and screens with DeserializeScreens. Every Deserialize method needs the
 * visualization root. Among the Serialize overloads, only the group one takes the root and a
 * RootNode.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Serialization;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization;
using Jalmenex.LibraryGraphDisplay.Tree.Models;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    public interface IPersistencyModelSerializer
    {
        DeserializeControlsResult DeserializeControls(string data, IVisualizationRoot visualizationRoot);

        IEnumerable<UserGroupNode> DeserializeGroups(string data, IVisualizationRoot visualizationRoot,  RootNode rootNode);

        DeserializeScreensResult DeserializeScreens(string data, IVisualizationRoot visualizationRoot);

        string Serialize(IEnumerable<ControlModel> controls);

        string Serialize(IEnumerable<UserGroupNode> groupsEnumerable, IVisualizationRoot visualizationRoot, RootNode rootNode);

        string Serialize(IEnumerable<UserScreenNode> screens);
    }
}
