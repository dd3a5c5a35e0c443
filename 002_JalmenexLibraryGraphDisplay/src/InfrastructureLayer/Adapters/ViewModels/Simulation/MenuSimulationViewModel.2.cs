/*
 * Simulates a menu whose entries can be hidden by variable updates and whose selection moves with
 * the Up and Down buttons, skipping hidden entries and wrapping at either end. Focus state chooses
 * between the themed focused border and the control's own border colour and thickness, and Padding
 * follows the current thickness. The theme messages only raise property changes again, because the
 * focused values are read from the current theme on each access. GetActionGroup turns click events
 * into the action group of the selected visible entry.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.Simulation;
using System.Windows;
using System.Windows.Media;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Simulation.ExecutableAction;
using ColorsConverter = Jalmenex.LibraryGraphDisplay.Converters.ColorsConverter;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation
{
    internal class MenuSimulationViewModel : ControlSimulationViewModel, IStateChangingByButtonControl, ISelectableControl
    {
        private readonly CalculatePaddingForControlService _calculatePaddingForControlService;
        /// <summary>
        /// Starts at 0 whatever the visibility of the first entry; only the setter and the button
        /// handlers change it.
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
            FontSize = GetPropertyValue<int>("FontSize");

            BorderThicknessIfNotFocused = GetPropertyValue<int>("BorderThickness");
            ForegroundColor = ColorsConverter.ToMediaColor(GetPropertyValue<long>("Foreground"));
            ColorIfNotFocused = ColorsConverter.ToMediaColor(GetPropertyValue<long>("BorderColor"));
            MenuItemFocusColor = ColorsConverter.ToMediaColor(GetPropertyValue<long>("FocusColor"));

            // Entries keep the order of the "Strings" collection; an entry without a variable gets
            // a null VariableId and is never matched in UpdateValue.
            MenuElements = new ObservableCollection<MenuElementSimulationViewModel>(GetPropertyValue<MenuElementsCollection>("Strings").Elements.Select(
                item =>
                {
                    return new MenuElementSimulationViewModel(item.Text, item.Variable?.Id, item.ActionGroup);
                }));

            IsDefaultFocused = GetPropertyValue<bool>("IsDefaultFocused");
            // The backing field is set directly, so construction raises no change notifications.
            _isFocused = IsDefaultFocused;

            _calculatePaddingForControlService = calculatePaddingForControlService;

            Messenger.Register<FocusBorderThicknessChangedMessage>(this, (recipient, message) =>
            {
                OnPropertyChanged("Padding");
                OnPropertyChanged("BorderThickness");
            });

            Messenger.Register<FocusBorderColorChangedMessage>(this, (recipient, message) =>
            {
                OnPropertyChanged("BorderColor");
            });
        }

        public int SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                _selectedIndex = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// BorderColor, BorderThickness and Padding all depend on _isFocused, which is why the
        /// IsFocused setter raises all three.
        /// </summary>
        public override Color BorderColor => _isFocused ? ColorIfFocused : ColorIfNotFocused;

        public new int BorderThickness => _isFocused ? BorderThicknessIfFocused : BorderThicknessIfNotFocused;

        public ObservableCollection<MenuElementSimulationViewModel> MenuElements { get; }

        public Color LineColor { get; set; }

        public Color ForegroundColor { get; }

        public Color MenuItemFocusColor { get; }

        public Color ColorIfNotFocused { get; init; }

        public new Color ColorIfFocused => ThemeManager.CurrentTheme.ControlSelectedBorderColor;

        public Color ScrollViewerColor => Color.FromRgb(204, 204, 204);

        public int BorderThicknessIfNotFocused { get; init; }

        public new int BorderThicknessIfFocused => ThemeManager.CurrentTheme.ControlSelectedBorderWidth;

        public bool CanBeSelected => true;

        public int FontSize { get; }

        internal override void UpdateValue(Guid variable, object value)
        {
            base.UpdateValue(variable, value);

            // Every entry bound to the updated variable is shown or hidden by the value's truth: a
            // nonzero number shows it, zero hides it. Hiding the selected entry leaves
            // SelectedIndex as it is, and GetActionGroup then returns null.
            MenuElements.Where(item => item.VariableId == variable).ForEach(element =>
            {
                element.IsVisible = Convert.ToBoolean(value);
            });
        }

        public override Thickness Padding => _calculatePaddingForControlService.CalculatePadding(BorderThickness);

        public new bool IsFocused
        {
            get => _isFocused;
            set
            {
                if (IsFocused == value)
                {
                    return;
                }

                _isFocused = value;

                OnPropertyChanged("BorderThickness");
                OnPropertyChanged("BorderColor");
                OnPropertyChanged("Padding");
            }
        }

        public bool IsDefaultFocused { get; }

        public IActionGroup GetActionGroup(string eventType)
        {
            // Only click events on a visible selected entry yield an action; an index outside the
            // entries, as in a menu with none, gives null.
            if ((eventType != "ShortClick" && eventType != "LongClick") || SelectedIndex < 0 || SelectedIndex >= MenuElements.Count || !MenuElements[SelectedIndex].IsVisible)
            {
                return null;
            }

            return MenuElements[SelectedIndex].ActionGroup;
        }

        private void IncrementSelectedIndex()
        {
            // Finds the next visible entry after the selection and wraps to the first visible one.
            // With A (visible), B (hidden), C (visible) and index 0, Skip(1) yields B and C, so C
            // gives index 2; from index 2, Skip(3) is empty and A gives index 0. With no visible
            // entry the index stays as it is.
            MenuElementSimulationViewModel menuItem = MenuElements.Skip(SelectedIndex + 1).FirstOrDefault(item => item.IsVisible) ??
                                                      MenuElements.FirstOrDefault(item => item.IsVisible);

            if (menuItem is null)
            {
                return;
            }

            SelectedIndex = MenuElements.IndexOf(menuItem);
        }

        private void DecrementSelectedIndex()
        {
            // Take(SelectedIndex) covers the entries before the selection, and the last visible
            // one wins; otherwise the selection wraps to the last visible entry. With the same A,
            // B, C and index 2, A gives 0; from index 0, Take(0) is empty and C gives 2.
            MenuElementSimulationViewModel menuItem = MenuElements.Take(SelectedIndex).LastOrDefault(item => item.IsVisible) ??
                                                      MenuElements.LastOrDefault(item => item.IsVisible);

            if (menuItem is null)
            {
                return;
            }

            SelectedIndex = MenuElements.IndexOf(menuItem);
        }

        public bool TryHandleButtonAction(ActionEvent eventType, Button button)
        {
            // Press and release events are reported as unhandled; any other event with Up or Down
            // moves the selection by one visible entry.
            if (eventType is ActionEvent.Pressed or ActionEvent.UnPressed)
            {
                return false;
            }

            switch (button)
            {
                case Button.Up:
                    DecrementSelectedIndex();
                    break;
                case Button.Down:
                    IncrementSelectedIndex();
                    break;
                // Buttons other than Up and Down return false and leave the selection unchanged.
                default:
                    return false;
            }

            return true;
        }
    }
}
