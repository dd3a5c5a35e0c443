/*
 * Holds the UI state of one parameter list: the catalog name, a note, the read/write button flag
 * and the selected parameter. Setting SelectedParameter moves a PropertyChanged subscription from
 * the old row to the new one. Because of that, only UnitName changes on the current selection
 * re-announce SelectedParameterName. AttributesValueText is computed on every read and is
 * re-announced only on selection or through UpdateAttributesValueText.
 */
using System.ComponentModel;
using MVP;

namespace Jalmenex.ContainersVer2Module.Infrastructure.Adapters
{
    public sealed class ParameterListViewModel : BaseViewModelWithValidation
    {
        private ParameterViewModel _selectedParameter;
        private string _importantNote;
        /// <summary>
        /// The read/write button starts enabled.
        /// </summary>
        private bool _readWriteButtonEnabled = true;

        public bool ReadWriteButtonEnabled
        {
            get => _readWriteButtonEnabled;
            set
            {
                // The notification is raised even when the value does not change.
                _readWriteButtonEnabled = value;
                OnPropertyChanged(nameof(ReadWriteButtonEnabled));
            }
        }

        public string ImportantNote
        {
            get => _importantNote;
            set
            {
                _importantNote = value;
                OnPropertyChanged(nameof(ImportantNote));
            }
        }

        public string CatalogName { get; }

        public ParameterViewModel SelectedParameter
        {
            get => _selectedParameter;
            set
            {
                // Unsubscribing first means a previously selected row no longer reaches this list.
                // Selecting the same row again leaves exactly one handler, because it is removed
                // and then added back.
                if (_selectedParameter != null)
                {
                    _selectedParameter.PropertyChanged -= SelectedParameterOnPropertyChanged;
                }

                _selectedParameter = value;

                if (value != null)
                {
                    _selectedParameter.PropertyChanged += SelectedParameterOnPropertyChanged;
                }

                // AttributesValueText and SelectedParameterName are announced on selection.
                // SelectedParameter is not.
                OnPropertyChanged(nameof(AttributesValueText));
                OnPropertyChanged(nameof(SelectedParameterName));
            }
        }

        /// <summary>
        /// With no selection, the name is an empty string.
        /// </summary>
        public string SelectedParameterName => _selectedParameter?.UnitName ?? string.Empty;

        /// <summary>
        /// Text is produced on every read, so the view must be told through OnPropertyChanged when
        /// it may have changed.
        /// </summary>
        public string AttributesValueText => _selectedParameter == null ? 
            string.Empty : _selectedParameter.GetAttributesFormattedText();

        public ParameterListViewModel(string catalogName)
        {
            CatalogName = catalogName;
        }

        internal void UpdateAttributesValueText()
        {
            // Lets the presenter re-announce the attribute text after refreshing row data; the
            // row's own notifications do not.
            OnPropertyChanged(nameof(AttributesValueText));
        }

        private void SelectedParameterOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only UnitName is forwarded; other property changes on the selected row are ignored
            // here.
            if (propertyChangedEventArgs.PropertyName == nameof(ParameterViewModel.UnitName))
            {
                OnPropertyChanged(nameof(SelectedParameterName));
            }
        }
    }
}
