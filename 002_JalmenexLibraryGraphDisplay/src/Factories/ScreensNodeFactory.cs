/*
 * Creates tree nodes for display screens and attaches them under a given parent. Both paths ask
 * the display facade for a screen editor model and wrap it in an Editor that shares the host,
 * serializer, variable manager and facade. They then build the node around the model and editor
 * and add it to the parent before returning it. User screens take a name computed from the parent
 * and also get variable and transition dependencies, while the loading-image screen uses a fixed
 * localized name.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Interfaces;
using Jalmenex.LibraryGraphDisplay.Persistency;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using Jalmenex.LibraryGraphDisplay.Tree;
using Jalmenex.LibraryGraphDisplay.Tree.Models;
using DomainDataTemplates.Service.DI;
using CommunityToolkit.Mvvm.Messaging;
using System;

namespace Jalmenex.LibraryGraphDisplay.Factories;

[Injectable]
internal class ScreensNodeFactory(
    IMessenger messenger,
    IHost host,
    IPersistencyModelSerializer serializer,
    IVariableSelector variableSelector,
    ITransitionsRepository transitionsRepository,
    IHostVariableManager hostVariableManager,
    IDisplayFacade displayFacade) : IScreensNodesFactory
{
    /// <summary>
    /// Each dependency is required, and a null one throws ArgumentNullException during
    /// construction.
    /// </summary>
    private readonly IMessenger _messenger
        = messenger ?? throw new ArgumentNullException(nameof(messenger));

    private readonly IHost _host
        = host ?? throw new ArgumentNullException(nameof(host));

    private readonly IPersistencyModelSerializer _serializer
        = serializer ?? throw new ArgumentNullException(nameof(serializer));

    private readonly IVariableSelector _variableSelector
        = variableSelector ?? throw new ArgumentNullException(nameof(variableSelector));

    private readonly ITransitionsRepository _transitionsRepository
        = transitionsRepository ?? throw new ArgumentNullException(nameof(transitionsRepository));

    private readonly IHostVariableManager _hostVariableManager
        = hostVariableManager ?? throw new ArgumentNullException(nameof(hostVariableManager));

    private readonly IDisplayFacade _displayFacade
        = displayFacade ?? throw new ArgumentNullException(nameof(displayFacade));


    public UserScreenNode CreateUserScreen(ITreeNode parent, IVisualizationRoot visualizationRoot)
    {
        // The name is computed from the parent node and reused as both the model title and the
        // node name.
        var name = VisualizationTreeModel.CreateName(parent);
        // Null screen elements means no existing controls are handed to the new model.
        var model = _displayFacade.CreateUserScreenEditorModel(name, visualizationRoot, null);
        var editor = new Editor(
            model,
            _host,
            _serializer,
            _hostVariableManager,
            visualizationRoot,
            _displayFacade);

        var node = new UserScreenNode(
            name,
            model,
            _messenger,
            editor,
            visualizationRoot,
            _variableSelector,
            _transitionsRepository,
            _hostVariableManager);

        // The node is attached here, so the returned node is already part of the tree.
        parent.AddChild(node);

        return node;
    }

    public LoadingImageScreenNode CreateLoadingImageScreen(ITreeNode parent, IVisualizationRoot visualizationRoot)
    {
        // Each loading screen gets the same localized name, whatever the parent.
        var name = Resources.LoadingScreen;
        var model = _displayFacade.CreateSystemScreenEditorModel(name, visualizationRoot);

        var editor = new Editor(
            model,
            _host,
            _serializer,
            _hostVariableManager,
            visualizationRoot,
            _displayFacade);

        var node = new LoadingImageScreenNode(
            name,
            model,
            editor,
            _messenger);

        parent.AddChild(node);

        return node;
    }
}
