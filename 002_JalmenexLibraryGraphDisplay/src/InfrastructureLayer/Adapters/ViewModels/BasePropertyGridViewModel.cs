/*
 * Abstract base for view models shown in a property grid. Derived classes supply the property
 * list, title, name and id, value checking through VerifyValue, change notification through
 * Notify, property descriptors, disposal, and lookup of typed dependencies. VerifyValue takes the
 * value by reference, so an implementation can replace it.
 */
#region << Using >>
using System;
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using Jalmenex.GraphicInterfaces;
#endregion

#nullable enable
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels;

public abstract class BasePropertyGridViewModel : ObservableRecipient, IControl
{
    // Properties
    public abstract System.Collections.Generic.IEnumerable<IElementProperty> Properties { get; }
    public abstract string Title { get; }
    public abstract string Name { get; }
    public abstract bool IsSetsVariableBindingToReadonly { get; }
    
    // Methods
    public abstract void VerifyValue(ref object value, IPropertyValidator validator);
    public abstract Guid Id { get; }
    public abstract void Dispose();
    public abstract void Notify(bool affectsProgram = true);
    public abstract PropertyDescriptorCollection GetPropertyDescriptorCollection();
    public abstract T? GetDependency<T>() where T : class;
}
