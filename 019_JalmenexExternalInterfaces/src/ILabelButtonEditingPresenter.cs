/*
 * Presenter raising property-change notifications for a variable value and its text, with a method
 * to pick a new value.
 */
using Jalmenex.ProgrammableRelay;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Jalmenex.ExternalInterfaces;

public interface ILabelButtonEditingPresenter : INotifyPropertyChanged
{
    IVariableDescriptor Value { get; }
    string Text { get; }

    void SelectNewValue();
}
