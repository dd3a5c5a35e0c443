using System;
using System.Linq;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.DeviceActions;

/// <summary>
/// A transition from the screen the control sits on to another screen. Both screens are looked up
/// by id when read, so a renamed screen is followed and a deleted one throws InvalidOperationException.
/// </summary>
class DeviceActionWithScreenTransition : DeviceAction, IActionWithScreenTransition, ITransition
{
    private readonly Guid _sourceId;
    private readonly IVisualizationRoot _visualizationRoot;

    public DeviceActionWithScreenTransition(Guid targetId, Guid sourceId, IVisualizationRoot visualizationRoot)
        : base(targetId, ActionType.ScreenTransition)
    {
        _sourceId = sourceId;
        _visualizationRoot = visualizationRoot ?? throw new ArgumentNullException(nameof(visualizationRoot));
    }

    public Guid Id { get; } = Guid.NewGuid();

    public IUserGraphicScreen Source => _visualizationRoot.UserScreens.First(screen => screen.Id == _sourceId);

    public IUserGraphicScreen Target => _visualizationRoot.UserScreens.First(screen => screen.Id == TargetId);

    public string ScreenFullName => Target.FullName;

    internal override string TargetName => ScreenFullName;
}
