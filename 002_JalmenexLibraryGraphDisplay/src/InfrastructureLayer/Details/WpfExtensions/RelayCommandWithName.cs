/*
 * Wraps a toolkit RelayCommand so it can carry a display name. Execute and CanExecute delegate to
 * the wrapped command, and its CanExecuteChanged is re-raised from this object's own event with
 * the wrapped command as sender. ToString returns the name, so a list or menu that shows the
 * object without a template displays that name.
 */
using System;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public class RelayCommandWithName : ICommand
{
    private readonly string _name;
    private readonly CommunityToolkit.Mvvm.Input.RelayCommand _command;

    public RelayCommandWithName(string name, RelayCommand command)
    {
        _name = name;
        _command = command;
        _command.CanExecuteChanged += (s, e) => CanExecuteChanged?.Invoke(s, e);
    }

    public event EventHandler CanExecuteChanged;

    public void Execute(object parameter)
    {
        _command.Execute(parameter);
    }

    public bool CanExecute(object parameter)
    {
        return _command.CanExecute(parameter);
    }

    public override string ToString()
    {
        return _name;
    }
}
