using CommunityToolkit.Mvvm.ComponentModel;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels
{
    /// <summary>
    /// Предоставляет свойства отображения координатной сетки представления векторного графического объекта.
    /// </summary>
    public sealed class ScreenGridViewModel : ObservableRecipient
    {
        /// <summary>
        /// Until assigned, the grid is hidden and the step is zero.
        /// </summary>
        private bool _isGridVisible;
        private double _gridStep;

        /// <summary>
        /// Возвращает или задает свойство видимости координатной сетки представления векторного графического объекта.
        /// </summary>
        public bool IsGridVisible
        {
            get => _isGridVisible;
            set
            {
                // Change is announced on every assignment, even when the value is the same.
                _isGridVisible = value;
                OnPropertyChanged(nameof(IsGridVisible));
            }
        }

        /// <summary>
        /// Возвращает или задает расстояние между линиями координатной сетки представления векторного графического объекта.
        /// </summary>
        public double GridStep
        {
            get => _gridStep;
            set
            {
                _gridStep = value;
                OnPropertyChanged(nameof(GridStep));
            }
        }
    }
}
