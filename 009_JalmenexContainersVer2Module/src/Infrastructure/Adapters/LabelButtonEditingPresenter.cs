/*
 * Lets a label button change which variable is bound to one parameter. SelectNewValue asks an
 * ISelectVariable for a choice and writes it into the shared ParameterViewModel. It then raises
 * PropertyChanged for Value. Value and Text read BindingVariable on every access, so they show
 * whatever the view model currently holds.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Jalmenex.ContainersVer2Module.DomainLayer.Entities;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ContainersVer2Module.Infrastructure.Adapters
{
    public sealed class LabelButtonEditingPresenter : ILabelButtonEditingPresenter, INotifyPropertyChanged
    {
        private readonly ParameterViewModel _parameterViewModel;
        private readonly ISelectVariable _programRelayContextAdapter;

        public LabelButtonEditingPresenter(ParameterViewModel parameterViewModel, 
            ISelectVariable programRelayContextAdapter)
        {
            _parameterViewModel = parameterViewModel;
            _programRelayContextAdapter = programRelayContextAdapter ?? 
                throw new ArgumentNullException(nameof(programRelayContextAdapter));
        }

        public IVariableDescriptor Value => _parameterViewModel.BindingVariable;

        /// <summary>
        /// A null Value gives an empty string, so the label never shows null.
        /// </summary>
        public string Text => Value?.NameVariable ?? string.Empty;

        public event PropertyChangedEventHandler? PropertyChanged;

        public void SelectNewValue()
        {
            try
            {
                // If the selection is cancelled, OperationCanceledException skips the assignment
                // and the notification below, and the old binding stays.
                IVariableDescriptor newValue = _programRelayContextAdapter.SelectByParameter(_parameterViewModel);

                // An empty result is stored as the shared EmptyVariable.Instance, so the view
                // model keeps a single empty value instead of the returned object.
                _parameterViewModel.BindingVariable = newValue.IsEmpty ? EmptyVariable.Instance : newValue;
                OnPropertyChanged(nameof(Value));
            }
            catch (OperationCanceledException)
            {
            }
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
