/*
 * Extends PropertyGridViewModelDecorator with an ILoadImageFromFileService, so callers of
 * GetDependency can obtain it; all other members come from the base decorator.
 */
using System.ComponentModel;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties;

internal class VisualPropertyGridViewModelDecorator: PropertyGridViewModelDecorator
{
    private readonly Dictionary<Type, object> _dependencies;

    public VisualPropertyGridViewModelDecorator(
        BasePropertyGridViewModel basePropertyGridViewModel,
        ICustomTypeDescriptor customTypeDescriptor,
        IHostProject hostProject,
        ILoadImageFromFileService loadImageService)
        : base(basePropertyGridViewModel, customTypeDescriptor, hostProject)
    {
        _dependencies = new Dictionary<Type, object>()
        {
            [typeof(ILoadImageFromFileService)] = loadImageService ?? throw new ArgumentNullException(nameof(loadImageService))
        };
    }

    /// <summary>
    /// Checks its own single-entry map first; any type other than ILoadImageFromFileService goes to
    /// the base, which asks the wrapped model.
    /// </summary>
    public override T GetDependency<T>()
    {
        if (_dependencies.TryGetValue(typeof(T), out var value))
            return (T)value;

        return base.GetDependency<T>();
    }
}
