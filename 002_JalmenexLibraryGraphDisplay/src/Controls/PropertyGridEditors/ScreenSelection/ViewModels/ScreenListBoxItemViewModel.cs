using System;
using CommunityToolkit.Mvvm.Input;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors.ScreenSelection.ViewModels
{
    /// <summary>
    /// One entry of the screen picker; an entry without a screen stands for no screen.
    /// </summary>
    public class ScreenListBoxItemViewModel
    {
        public ScreenListBoxItemViewModel()
        {
            ApplyCommand = new RelayCommand(() => ApplyThis?.Invoke(this, EventArgs.Empty));
        }

        public ScreenListBoxItemViewModel(IUserGraphicScreen screen) : this()
        {
            Screen = screen;
        }

        /// <summary>
        /// Raised when the entry is chosen directly, which confirms the dialog.
        /// </summary>
        public event EventHandler ApplyThis;

        public IUserGraphicScreen Screen { get; }

        public Guid Id => Screen?.Id ?? Guid.Empty;

        public string Name => Screen?.FullName ?? string.Empty;

        public RelayCommand ApplyCommand { get; }
    }
}
