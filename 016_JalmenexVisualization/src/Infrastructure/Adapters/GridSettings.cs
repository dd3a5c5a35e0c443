namespace Jalmenex.Visualization.Infrastructure.Adapters
{
    /// <summary>
    /// The screen editors' grid: shown or not, and its step in pixels; shared by all editors.
    /// </summary>
    internal sealed class GridSettingsViewModel
    {
        private bool _isGridEnabled = true;
        private int _gridStep = 8;

        public event EventHandler GridVisibilityChanged;
        public event EventHandler GridStepChanged;

        public bool IsGridEnabled
        {
            get => _isGridEnabled;
            set
            {
                _isGridEnabled = value;
                GridVisibilityChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public int GridStep
        {
            get => _gridStep;
            set
            {
                _gridStep = value;
                GridStepChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// An editor view with a grid.
    /// </summary>
    internal interface IGridOwnerView
    {
        void ChangeGridVisibility(bool isVisible);
        void ChangeGridStep(int step);
    }
}
