/*
 * Wraps a RelayCommand<T> as a plain ICommand that forwards Execute, CanExecute and
 * CanExecuteChanged to it, and returns a fixed name from ToString so the command can be shown as
 * text.
 */
using System;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public class RelayCommandWithName<T> : ICommand
{
	private readonly string _name;
	private readonly RelayCommand<T> _command;

	public RelayCommandWithName(string name, RelayCommand<T> command)
	{
		_name = name;
		_command = command;
		// The sender passed on is the inner command, not this wrapper.
		_command.CanExecuteChanged += (s, e) => CanExecuteChanged?.Invoke(s, e);
	}

	public event EventHandler? CanExecuteChanged;

	public void Execute(object? parameter)
	{
		_command.Execute(parameter);
	}

	public bool CanExecute(object? parameter)
	{
		return _command.CanExecute(parameter);
	}

	public override string ToString() => _name;
}
