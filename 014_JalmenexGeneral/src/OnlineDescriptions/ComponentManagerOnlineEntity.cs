/*
 * Serializable base description of a component: identity, file details, tags and UI state, with
 * each subclass supplying the kind through Type. NonSerialized fields, namely both nullable
 * states, the selection flag and both events, are left out of binary serialization and come back
 * as null, null, false and no subscribers. Setters notify through OnPropertyChanged, which Visible
 * can silence.
 */
using Jalmenex.General.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;


namespace Jalmenex.General.OnlineDescriptions
{
    [Serializable]
    public abstract class ComponentManagerOnlineEntity : IComponentDescription, INotifyPropertyChanged
    {
        #region Fields

        private string name;
        private string groupName;
        private string author;
        private string description;

        private string fileDescription;

        private string fileMetaData;

        private string hash;

        private string fileName;

        private Guid uniqueId;

        [NonSerialized]
        private bool? _inProjectState = null;

        [NonSerialized]
        private bool? _inLibraryState = null;

        /// <summary>
        /// Created once and never replaced; because the Tags setter discards its value, tags change
        /// only by editing this list.
        /// </summary>
        private readonly List<string> _tags = new List<string>();
        private Guid _modificationId;

        /// <summary>
        /// Serialized, unlike the selection flag, so false survives loading; while false,
        /// OnPropertyChanged drops every notification.
        /// </summary>
        private bool _isVisible = true;

        [NonSerialized]
        private bool _isSelected;

        #endregion

        #region Properties

        public abstract ComponentTypesEnum Type { get; set; }

        public bool Visible
        {
            get => _isVisible;
            set => _isVisible = value;
        }

        public Guid ModificationId
        {
            get => _modificationId;
            set => _modificationId = value;
        }

        public Guid UniqueId
        {
            get => uniqueId;
            set => uniqueId = value;
        }

        /// <summary>
        /// This getter and those of Description, FileDescription, FileMetaData, Author and
        /// GroupName turn null into an empty string; Hash and Name return null as stored.
        /// </summary>
        public string FileName
        {
            get => fileName ?? string.Empty;
            set => fileName = value;
        }

        public string Hash
        {
            get => hash;
            set => hash = value;
        }

        public string Description
        {
            get => description ?? string.Empty;
            set => description = value;
        }

        public string FileDescription
        {
            get => fileDescription ?? string.Empty;
            set => fileDescription = value;
        }

        public string FileMetaData
        {
            get => fileMetaData ?? string.Empty;
            set => fileMetaData = value;
        }

        public string Author
        {
            get => author ?? string.Empty;
            set => author = value;
        }

        public string GroupName
        {
            get => groupName ?? string.Empty;
            set => groupName = value;
        }

        public string Name
        {
            get => name;
            set => name = value;
        }

        public virtual bool? InProjectState
        {
            get => _inProjectState;
            set
            {
                // Assigning the current value returns here, so a repeated assignment raises no
                // event.
                if (_inProjectState == value)
                    return;
                _inProjectState = value;
                OnPropertyChanged(nameof(InProjectState));
            }
        }

        public virtual bool? InLibraryState
        {
            get => _inLibraryState;
            set
            {
                // No equality check here, unlike InProjectState: each assignment notifies, even
                // when the value is unchanged.
                _inLibraryState = value;
                OnPropertyChanged(nameof(InLibraryState));
            }
        }

        /// <summary>
        /// The empty setter ignores assignments, so Tags always returns the list held in _tags.
        /// </summary>
        public List<string> Tags { get => _tags; set { } }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if(_isSelected == value)
                    return;
                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
                // Raised after PropertyChanged and, unlike it, even while Visible is false.
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Stops at the first input tag found in Tags: with Tags {a, b} and input {c, b}, c misses
        /// and b returns true. Empty input returns false; null input throws.
        /// </summary>
        public virtual bool CheckTags(IEnumerable<string> tags)
        {
            foreach (string tag in tags)
            {
                if (Tags.Contains(tag))
                    return true;
            }

            return false;
        }

        #endregion

        /// <summary>
        /// The field: target applies NonSerialized to the event's backing delegate, so subscribers
        /// are not serialized with the entity.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        [field: NonSerialized]
        public event EventHandler SelectionChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if(_isVisible)
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }


    }
}
