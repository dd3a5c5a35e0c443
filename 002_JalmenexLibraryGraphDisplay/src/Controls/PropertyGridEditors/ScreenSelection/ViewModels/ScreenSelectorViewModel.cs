/*
 * Backs a modal window for picking one screen from a list. The constructor creates the
 * ScreenSelectorView with itself as DataContext and fills ScreensCollection with a leading empty
 * entry plus one entry per screen. It then preselects the entry matching the given editor model.
 * Choosing an entry, OK or Enter all end in OkApply, which closes the window with a true result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CommunityToolkit.Mvvm.Input;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors.ScreenSelection.Views;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;

namespace Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors.ScreenSelection.ViewModels
{
    public class ScreenSelectorViewModel : INotifyPropertyChanged
    {
        #region fields
        private ScreenListBoxItemViewModel _selectedItem;
        private readonly IEnumerable<IUserGraphicScreen> _screens;


        #endregion

        #region constructor
        public ScreenSelectorViewModel(IEnumerable<IUserGraphicScreen> screens, string title, object selectedScreen)
        {
            OkCommand = new RelayCommand(OkApply);
            EnterCommand = new RelayCommand(OkApply);
            View = new ScreenSelectorView {DataContext = this};

            _screens = screens;
            Title = title;

            // The parameterless entry always sits at index 0 and is the one selected when
            // selectedScreen is not a VisualEditorModel.
            var emptyScreen = new ScreenListBoxItemViewModel();
            // ApplyThis from any entry confirms the dialog at once through OkApply.
            emptyScreen.ApplyThis += ApplyElement;
            ScreensCollection = new()
            {
                emptyScreen,
            };

            foreach (var screen in _screens)
            {
                var vm = new ScreenListBoxItemViewModel(screen);
                vm.ApplyThis += ApplyElement;
                ScreensCollection.Add(vm);
            }

            if (selectedScreen is not VisualEditorModel visualEditorModel)
            {
                SelectedItem = ScreensCollection.First();
            }
            else
            {
                // Matches by Id; when no entry has that Id, FirstOrDefault yields null and nothing
                // is selected.
                SelectedItem = ScreensCollection.FirstOrDefault(screen => screen.Id == visualEditorModel.Id);
            }
        }
        #endregion

        #region properties

        public float Height { get; set; }
        public float Width { get; set; }
        public ScreenSelectorView View { get; }
        public RelayCommand OkCommand { get; }

        public System.Collections.ObjectModel.ObservableCollection<ScreenListBoxItemViewModel> ScreensCollection { get; set; }
        public ScreenListBoxItemViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                OnPropertyChanged(nameof(SelectedItem));
            }
        }
        public string Title { get; set; }

        #endregion


        public event PropertyChangedEventHandler PropertyChanged;

        public System.Windows.Input.ICommand EnterCommand { get; set; }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #region private methods
        /// <summary>
        /// WPF allows setting DialogResult only on a window opened with ShowDialog and throws
        /// InvalidOperationException otherwise, so View must be shown that way.
        /// </summary>
        public void OkApply()
        {
            View.DialogResult = true;
            View.Close();
        }

        private void ApplyElement(object sender, EventArgs eventArgs)
        {
            OkApply();
        }
        #endregion
    }
}
