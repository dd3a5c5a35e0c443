/*
 * Adds four services (the variable selector, transitions repository, visualization root and dialog
 * message service) to a PropertyGridViewModelDecorator, so they can be requested through
 * GetDependency. The base constructor runs first, so its null checks fire before these.
 */
using System.ComponentModel;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties;
public class UserScreenPropertyGridViewModelDecorator : PropertyGridViewModelDecorator
{
    private readonly Dictionary<Type, object> _dependencies;

    public UserScreenPropertyGridViewModelDecorator(BasePropertyGridViewModel basePropertyGridViewModel, ICustomTypeDescriptor customTypeDescriptor, IVariableSelector variableSelector, ITransitionsRepository transitionsRepository, IHostProject hostProject, IVisualizationRoot visualizationRoot, IDialogMessageService dialogMessageService)
        : base(basePropertyGridViewModel, customTypeDescriptor, hostProject)
    {
        _dependencies = new Dictionary<Type, object>()
        {
            [typeof(IVariableSelector)] = variableSelector ?? throw new ArgumentNullException(nameof(variableSelector)),
            [typeof(ITransitionsRepository)] = transitionsRepository ?? throw new ArgumentNullException(nameof(transitionsRepository)),
            [typeof(IVisualizationRoot)] = visualizationRoot ?? throw new ArgumentNullException(nameof(visualizationRoot)),
            [typeof(IDialogMessageService)] = dialogMessageService ?? throw new ArgumentNullException(nameof(dialogMessageService))
        };
    }

    /// <summary>
    /// Matches the exact requested type. For example, GetDependency&lt;IVariableSelector&gt;()
    /// returns the stored selector, while an unregistered type falls back to the base, which asks
    /// the wrapped model.
    /// </summary>
    public override T GetDependency<T>()
    {
        if (_dependencies.TryGetValue(typeof(T), out var value))
            return (T)value;

        return base.GetDependency<T>();
    }
}
