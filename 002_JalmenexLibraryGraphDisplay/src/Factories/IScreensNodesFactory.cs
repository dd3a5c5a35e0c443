/*
 * Creates the two kinds of screen tree node, a user screen and a loading-image screen, under a
 * given parent node for a visualization root.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Tree.Models;

namespace Jalmenex.LibraryGraphDisplay.Factories;

public interface IScreensNodesFactory
{
    UserScreenNode CreateUserScreen(ITreeNode parent, IVisualizationRoot visualizationRoot);
    LoadingImageScreenNode CreateLoadingImageScreen(ITreeNode parent, IVisualizationRoot visualizationRoot);
}
