/*
 * Extends the base decorator with an image loading service for the wrapped view model's editors.
 * GetDependency<ILoadImageFromFileService>() returns the injected service; any other type falls
 * through to the base decorator, which asks the wrapped model.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties
{
    internal class VisualPropertyGridViewModelDecorator : PropertyGridViewModelDecorator
    {
        private readonly Dictionary<Type, object> _dependencies;

        public VisualPropertyGridViewModelDecorator(BasePropertyGridViewModel basePropertyGridViewModel, ICustomTypeDescriptor customTypeDescriptor, IHostProject hostProject, ILoadImageFromFileService loadImageService) : base(basePropertyGridViewModel, customTypeDescriptor, hostProject)
        {
            // The service is null-checked here, so the lookup never returns null for it.
            _dependencies = new Dictionary<Type, object>
            {
                { typeof(ILoadImageFromFileService), loadImageService ?? throw new ArgumentNullException(nameof(loadImageService)) }
            };
        }

        public override T GetDependency<T>()
        {
            if (_dependencies.TryGetValue(typeof(T), out var service))
            {
                return (T)service;
            }

            return base.GetDependency<T>();
        }
    }
}
