/*
 * Wraps MvvmLight relay commands as ICommand with a display name. Execute and CanExecute forward
 * to the wrapped command. Its CanExecuteChanged is re-raised from this wrapper with the original
 * sender and arguments, and ToString returns the name. The generic class does the same for
 * RelayCommand<T>.
 */
using System;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;

namespace Jalmenex.LibraryGraphDisplay.Classes
{
    public class RelayCommandWithName : ICommand
    {
        #region Fields
        private readonly string _name;
        private readonly RelayCommand _command;
        #endregion

        #region Constructors
        public RelayCommandWithName(string name, RelayCommand command)
        {
            _name = name;
            _command = command;
            // The command must be non-null, because it is subscribed to here. The handler is
            // copied to a local first, so it cannot turn null between the check and the call.
            _command.CanExecuteChanged += (s, e) =>
            {
                var handler = CanExecuteChanged;
                if (handler != null)
                {
                    handler(s, e);
                }
            };
        }
        #endregion

        #region Events

        public event EventHandler CanExecuteChanged;

        #endregion

        #region Methods

        #region Implementation of ICommand

        public void Execute(object parameter)
        {
            _command.Execute(parameter);
        }

        public bool CanExecute(object parameter)
        {
            return _command.CanExecute(parameter);
        }
        #endregion

        /// <summary>
        /// Returns the name given at construction, which may be null.
        /// </summary>
        public override string ToString()
        {
            return _name;
        }
        #endregion
    }

    public class RelayCommandWithName<T> : ICommand
    {
        #region Fields
        private readonly string _name;
        private readonly RelayCommand<T> _command;
        #endregion

        #region Constructors
        public RelayCommandWithName(string name, RelayCommand<T> command)
        {
            _name = name;
            _command = command;
            // Same forwarding as in the non-generic wrapper; the object parameter goes to
            // RelayCommand<T> as given.
            _command.CanExecuteChanged += (s, e) =>
            {
                var handler = CanExecuteChanged;
                if (handler != null)
                {
                    handler(s, e);
                }
            };
        }
        #endregion

        #region Events

        public event EventHandler CanExecuteChanged;

        #endregion

        #region Methods

        #region Implementation of ICommand

        public void Execute(object parameter)
        {
            _command.Execute(parameter);
        }

        public bool CanExecute(object parameter)
        {
            return _command.CanExecute(parameter);
        }
        #endregion

        public override string ToString()
        {
            return _name;
        }
        #endregion
    }
}
