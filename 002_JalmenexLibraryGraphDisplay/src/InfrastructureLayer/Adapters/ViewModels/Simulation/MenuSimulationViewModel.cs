/*
 * Runs a menu control in the simulation. It builds one element view model per configured menu
 * string and tracks the selected index. The Up and Down buttons move the selection, skipping
 * hidden elements and wrapping at the ends. Updates of a variable bound to elements show or hide
 * them, and a click returns the action group of the selected visible element. Focus decides the
 * border colour, thickness and padding, which are re-announced on focus changes and on focus
 * border messages.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using CommunityToolkit.Mvvm.Messaging;
    using Jalmenex.GraphicInterfaces;
    using Jalmenex.LibraryGraphDisplay.Classes;
    using Jalmenex.LibraryGraphDisplay.Converters;
    using Jalmenex.LibraryGraphDisplay.DomainLayer;
    using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
    using Jalmenex.LibraryGraphDisplay.Messages;
    using Jalmenex.LibraryGraphDisplay.Simulation;
    using static Jalmenex.LibraryGraphDisplay.Simulation.ExecutableAction;

    /// <summary>
    /// Данные о меню.
    /// </summary>
    internal class MenuSimulationViewModel : ControlSimulationViewModel, IStateChangingByButtonControl, ISelectableControl
    {
        private readonly CalculatePaddingForControlService _calculatePaddingForControlService;
        /// <summary>
        /// Starts at 0 and is not range-checked by the setter. Readers such as GetActionGroup check
        /// the bounds themselves.
        /// </summary>
        private int _selectedIndex;
        private bool _isFocused;

        public MenuSimulationViewModel(
            VisualControlModel control,
            IReadOnlyThemeManager themeManager,
            ISimulationService simulationService,
            CalculatePaddingForControlService calculatePaddingForControlService)
            : base(control, themeManager, simulationService)
        {
            FontSize = GetPropertyValue<int>(nameof(FontSize));
            BorderThicknessIfNotFocused = GetPropertyValue<int>(nameof(BorderThickness));
            ForegroundColor = ColorsConverter.ToMediaColor(GetPropertyValue<long>("Foreground"));
            ColorIfNotFocused = ColorsConverter.ToMediaColor(GetPropertyValue<long>(nameof(BorderColor)));
            MenuItemFocusColor = ColorsConverter.ToMediaColor(GetPropertyValue<long>("FocusColor"));
            // Elements without a bound variable get a null VariableId, so they never match an
            // update in UpdateValue.
            MenuElements = new ObservableCollection<MenuElementSimulationViewModel>(
                GetPropertyValue<MenuElementsCollection>("Strings").Elements.Select(item => new MenuElementSimulationViewModel(
                    item.Text,
                    item.Variable?.Id,
                    item.ActionGroup)));
            IsDefaultFocused = GetPropertyValue<bool>(nameof(IsDefaultFocused));
            // The field is set directly, so no change notifications are raised during
            // construction.
            _isFocused = IsDefaultFocused;

            _calculatePaddingForControlService = calculatePaddingForControlService;
            // Thickness messages refresh both BorderThickness and Padding, since Padding is
            // derived from the thickness.
            Messenger.Register<MenuSimulationViewModel, FocusBorderThicknessChangedMessage>(
                this,
                (recipient, message) =>
                {
                    OnPropertyChanged(nameof(Padding));
                    OnPropertyChanged(nameof(BorderThickness));
                });
            // A colour message only re-announces BorderColor; the focused colour is read from the
            // current theme on each access.
            Messenger.Register<MenuSimulationViewModel, FocusBorderColorChangedMessage>(
                this,
                (recipient, message) => OnPropertyChanged(nameof(BorderColor)));
        }

        /// <summary>
        /// Выбранный элемент меню.
        /// </summary>
        public int SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                // Every assignment raises a notification, even when the index is unchanged.
                _selectedIndex = value;
                OnPropertyChanged(nameof(SelectedIndex));
            }
        }

        /// <summary>
        /// Цвет границы.
        /// </summary>
        public override Color BorderColor => !_isFocused ? ColorIfNotFocused : ColorIfFocused;

        /// <summary>
        /// Толщина границы.
        /// </summary>
        public new int BorderThickness => !_isFocused ? BorderThicknessIfNotFocused : BorderThicknessIfFocused;

        /// <summary>
        /// Элементы меню.
        /// </summary>
        public ObservableCollection<MenuElementSimulationViewModel> MenuElements { get; }

        /// <summary>
        /// Цвет линии.
        /// </summary>
        public Color LineColor { get; set; }

        /// <summary>
        /// Цвет текста.
        /// </summary>
        public Color ForegroundColor { get; }
        
        /// <summary>
        /// Цвет фокуса.
        /// </summary>
        public Color MenuItemFocusColor { get; }

        /// <summary>
        /// Цвет границы, если контрол не находится в фокусе.
        /// </summary>
        public Color ColorIfNotFocused { get; init; }

        /// <summary>
        /// Цвет границы, если контрол в фокусе.
        /// </summary>
        public Color ColorIfFocused => ThemeManager.CurrentTheme.ControlSelectedBorderColor;

        /// <summary>
        /// Gets the scroll viewer color.
        /// </summary>
        public Color ScrollViewerColor => Color.FromRgb(204, 204, 204);

        /// <summary>
        /// Толщина границы, если контрол не находится в фокусе.
        /// </summary>
        public int BorderThicknessIfNotFocused { get; init; }

        /// <summary>
        /// Толщина границы, если контрол в фокусе.
        /// </summary>
        public int BorderThicknessIfFocused => ThemeManager.CurrentTheme.ControlSelectedBorderWidth;

        /// <summary>
        /// The menu can always be selected, regardless of its properties.
        /// </summary>
        public bool CanBeSelected => true;

       /// <summary>
       /// Размер шрифта.
       /// </summary>
        public int FontSize { get; }

        /// <summary>
        /// Every element whose VariableId equals the updated variable is shown for a true value and
        /// hidden for false, and several elements may share one variable. The selected index does
        /// not move when its element is hidden, so GetActionGroup returns null until the selection
        /// moves.
        /// </summary>
        internal override void UpdateValue(Guid variable, object value)
        {
            base.UpdateValue(variable, value);
            MenuElements.Where(item => item.VariableId.Equals(variable))
                .ForEach(element => element.IsVisible = Convert.ToBoolean(value));
        }

        /// <summary>
        /// Отступ.
        /// </summary>
        public override Thickness Padding => _calculatePaddingForControlService.CalculatePadding(BorderThickness);

        /// <summary>
        /// Находится ли контрол в фокусе.
        /// </summary>
        public bool IsFocused
        {
            get => _isFocused;
            set
            {
                // Assigning the same focus state again is ignored, which avoids redundant
                // notifications.
                if (IsFocused == value)
                {
                    return;
                }

                _isFocused = value;
                // The BorderThickness declared here with new hides the base property, so code
                // holding the base type still reads the base value.
                OnPropertyChanged(nameof(BorderThickness));
                OnPropertyChanged(nameof(BorderColor));
                // Padding is re-announced because it is computed from this class's focus-dependent
                // BorderThickness.
                OnPropertyChanged(nameof(Padding));
            }
        }

        /// <summary>
        /// Read from the control's properties and also used as the initial focus state.
        /// </summary>
        public bool IsDefaultFocused { get; }

        /// <summary>
        /// Only ShortClick and LongClick yield an action, and only when the selected index is in
        /// range and that element is visible; otherwise the result is null. Example: with three
        /// elements and SelectedIndex 1 hidden, ShortClick gives null.
        /// </summary>
        public IActionGroup? GetActionGroup(string eventType)
        {
            return eventType is "ShortClick" or "LongClick"
                   && SelectedIndex >= 0
                   && SelectedIndex < MenuElements.Count
                   && MenuElements[SelectedIndex].IsVisible
                    ? MenuElements[SelectedIndex].ActionGroup
                    : null;
        }

        /// <summary>
        /// Выбирает следующий видимый элемент меню.
        /// </summary>
        private void IncrementSelectedIndex()
        {
            // Searches after the current index first, then wraps to the first visible element.
            // Example: with four elements, index 3 selected and element 0 hidden, nothing follows
            // index 3, so element 1 is chosen.
            MenuElementSimulationViewModel? menuViewModel = MenuElements
                                                            .Skip(SelectedIndex + 1)
                                                            .FirstOrDefault(item => item.IsVisible)
                                                            ?? MenuElements.FirstOrDefault(item => item.IsVisible);
            // When no element is visible, the selection stays where it is.
            if (menuViewModel is null)
            {
                return;
            }

            SelectedIndex = MenuElements.IndexOf(menuViewModel);
        }

        /// <summary>
        /// Выбирает предыдущий видимый элемент меню.
        /// </summary>
        private void DecrementSelectedIndex()
        {
            // Take(SelectedIndex) keeps the elements before the current one, and the last visible
            // of them is chosen. If there is none, the search wraps to the last visible element
            // overall, so index 0 selected gives the last visible element.
            MenuElementSimulationViewModel? menuViewModel = MenuElements
                                                            .Take(SelectedIndex)
                                                            .LastOrDefault(item => item.IsVisible)
                                                            ?? MenuElements.LastOrDefault(item => item.IsVisible);
            if (menuViewModel is null)
            {
                return;
            }

            SelectedIndex = MenuElements.IndexOf(menuViewModel);
        }

        public bool TryHandleButtonAction(ActionEvent eventType, DomainLayer.Enums.Button button)
        {
            // Press and release events are not handled here and return false. Any other event type
            // moves the selection.
            if (eventType is ActionEvent.Pressed or ActionEvent.UnPressed)
            {
                return false;
            }
            
            if (button == DomainLayer.Enums.Button.Up)
            {
                DecrementSelectedIndex();
            }
            else if (button == DomainLayer.Enums.Button.Down)
            {
                IncrementSelectedIndex();
            }
            else
            {
                return false;
            }

            // True is returned for Up and Down even when no element is visible and the selection
            // did not change.
            return true;
        }
    }
}
