namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation
{
    using System;
    using CommunityToolkit.Mvvm.ComponentModel;
    using Jalmenex.GraphicInterfaces;

    /// <summary>
    /// Представление для элемента Меню на симуляции.
    /// </summary>
    internal class MenuElementSimulationViewModel : ObservableRecipient
    {
        /// <summary>
        /// Elements start visible; only a bound variable can hide them.
        /// </summary>
        private bool _isVisible = true;

        public MenuElementSimulationViewModel(string text, Guid? variableId, IActionGroup actionGroup)
        {
            Text = text;
            // Null means no variable controls this element's visibility.
            VariableId = variableId;
            ActionGroup = actionGroup;
        }

        /// <summary>
        /// Текст.
        /// </summary>
        public string Text { get; }

        /// <summary>
        /// Можно ли его увидеть.
        /// </summary>
        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                // Raises the change even when the value is unchanged.
                _isVisible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        /// <summary>
        /// Идентификатор переменной.
        /// </summary>
        public Guid? VariableId { get; }

        /// <summary>
        /// Группа действий.
        /// </summary>
        public IActionGroup? ActionGroup { get; }
    }
}
