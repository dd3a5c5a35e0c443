/*
 * Holds whether a screen grid is shown and how far apart its lines are, raising a change
 * notification on every assignment so bound views redraw; neither setter compares against the old
 * value first.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels
{
    public sealed class ScreenGridViewModel : ObservableRecipient
    {
        private bool _isGridVisible;
        private double _gridStep;

        public bool IsGridVisible
        {
            get => _isGridVisible;
            set
            {
                _isGridVisible = value;
                OnPropertyChanged();
            }
        }
        public double GridStep
        {
            get => _gridStep;
            set
            {
                _gridStep = value;
                OnPropertyChanged();
            }
        }
    }
}
