/*
 * Adds the services needed by a user screen's property editors on top of the base decorator. The
 * four injected services are null-checked and stored by interface type; GetDependency answers from
 * that table and otherwise falls back to the base decorator. For example, asking for
 * IVariableSelector returns the injected selector, while asking for any type not in the table goes
 * through the base decorator to the wrapped model.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties
{
    public class UserScreenPropertyGridViewModelDecorator : PropertyGridViewModelDecorator
    {
        private readonly Dictionary<Type, object> _dependencies;

        public UserScreenPropertyGridViewModelDecorator(BasePropertyGridViewModel basePropertyGridViewModel, ICustomTypeDescriptor customTypeDescriptor, IVariableSelector variableSelector, ITransitionsRepository transitionsRepository, IHostProject hostProject, IVisualizationRoot visualizationRoot, IDialogMessageService dialogMessageService) : base(basePropertyGridViewModel, customTypeDescriptor, hostProject)
        {
            _dependencies = new Dictionary<Type, object>
            {
                { typeof(IVariableSelector), variableSelector ?? throw new ArgumentNullException(nameof(variableSelector)) },
                { typeof(ITransitionsRepository), transitionsRepository ?? throw new ArgumentNullException(nameof(transitionsRepository)) },
                { typeof(IVisualizationRoot), visualizationRoot ?? throw new ArgumentNullException(nameof(visualizationRoot)) },
                { typeof(IDialogMessageService), dialogMessageService ?? throw new ArgumentNullException(nameof(dialogMessageService)) }
            };
        }

        public override T GetDependency<T>()
        {
            if (_dependencies.TryGetValue(typeof(T), out var service))
            {
                return (T)service;
            }

            // A type in neither table ends in whatever the wrapped model's GetDependency does for
            // it.
            return base.GetDependency<T>();
        }
    }
}
