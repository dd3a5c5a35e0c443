/*
 * Adapts the main view model to IMessageStreamOut: each message is converted with FromHtml and
 * passed to MainViewModel.WriteMessage. IsPrompt is always true, so error messages gated on it are
 * always shown.
 */
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using ReplicationAddOn.ViewModels;

namespace ReplicationAddOn
{
    internal sealed class UserProgramCompilerStreamOut : IMessageStreamOut
    {
        private readonly MainViewModel _mainViewModel;

        public UserProgramCompilerStreamOut(MainViewModel mainViewModel)
        {
            _mainViewModel = mainViewModel;
        }

        public bool IsPrompt
        {
            get { return true; }
        }

        public void WriteMessage(string message)
        {      
            _mainViewModel.WriteMessage(message.FromHtml());
        }
    }
}
