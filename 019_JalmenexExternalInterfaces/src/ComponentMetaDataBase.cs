/*
 * Serializable base for component descriptions. It holds the name, identifiers, group, author,
 * description, image, tags and timestamps, plus selection and in-project state for the UI, which
 * are left out of serialization along with both events. Derived types supply the component type
 * and a uniqueness attribute. The snapshot constructor and CreateMetaDataSnapshot copy the stored
 * fields from and to ComponentMetaDataSnapshot, with tags copied into a new collection each way.
 * Changes to IsSelected and InProjectState raise PropertyChanged, and IsSelected also raises
 * SelectionChanged.
 */
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace Jalmenex.ExternalInterfaces
{
	[Serializable]
	public abstract class ComponentMetaDataBase : IComponentDescription, INotifyPropertyChanged
	{
		/// <summary>
		/// The field target keeps event subscribers from being serialized along with the object.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler SelectionChanged;

		private string _name;
		private Guid _uniqueId;
		private Guid _modificationId;
		private string _groupName;
		private string _author;
		private string _description;
		private Image _image;
		private List<string> _tags;
		private DateTime _modificationDateTime;
		private DateTime _creationDateTime;

		[NonSerialized]
		private bool _isSelected;

		[NonSerialized]
		private bool? _inProjectState;

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		public abstract ComponentTypesEnum Type { get; }
		public Image Image
		{
			get => _image;

			init => _image = value;
		}
		public string Name
		{
			// Falls back to the NoName resource text when the name is null or empty, so this
			// getter never returns empty; the raw field is still stored and snapshotted as given.
			get => string.IsNullOrEmpty(_name) ? Properties.Resources.NoName : _name;

			set => _name = value;
		}
		public string Description
		{
			get => _description;

			set => _description = value;
		}
		public string Author
		{
			get => _author;

			set => _author = value;
		}
		public string GroupName
		{
			get => _groupName;

			set => _groupName = value;
		}
		public DateTime CreationDateTime
		{
			get => _creationDateTime;

			set => _creationDateTime = value;
		}
		public DateTime ModificationDateTime
		{
			get => _modificationDateTime;

			set => _modificationDateTime = value;
		}
		public List<string> Tags
		{
			get => _tags;

			set => _tags = value;
		}
		public Guid UniqueId
		{
			get => _uniqueId;

			set => _uniqueId = value;
		}
		public Guid ModificationId
		{
			get => _modificationId;

			set => _modificationId = value;
		}
		public abstract ComponentUniquenessAttribute UniquenessAttribute { get; }
		public bool? InProjectState
		{
			get => _inProjectState;

			set
			{
				// Raises PropertyChanged only on a real change, including moves between null and a
				// value.
				if (_inProjectState != value)
				{
					_inProjectState = value;

					OnPropertyChanged(nameof(InProjectState));
				}
			}
		}
		/// <summary>
		/// Always reports false and ignores assignments.
		/// </summary>
		public bool? InLibraryState
		{
			get => false;
			set { }
		}

		public bool IsSelected
		{
			get => _isSelected;

			set
			{
				if (_isSelected == value)
				{
					return;
				}

				_isSelected = value;

				OnPropertyChanged(nameof(IsSelected));
				// PropertyChanged is raised before SelectionChanged, and neither fires when the
				// value is unchanged.
				SelectionChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		protected ComponentMetaDataBase(
			Image image = null,
			IEnumerable<string> tags = null,
			DateTime creationDateTime = default,
			DateTime modificationDateTime = default)
		{
			_image = image;
			Tags = new List<string>(tags ?? Enumerable.Empty<string>());
			// A default DateTime counts as not supplied and is replaced by the current local time.
			CreationDateTime = creationDateTime == default ? DateTime.Now : creationDateTime;
			ModificationDateTime = modificationDateTime == default ? DateTime.Now : modificationDateTime;
			_inProjectState = null;
		}

		/// <summary>
		/// Selection and in-project state are not copied, so a restored instance starts unselected
		/// with InProjectState null.
		/// </summary>
		protected ComponentMetaDataBase(ComponentMetaDataSnapshot snapshot)
		{
			_name = snapshot.Name;
			_uniqueId = snapshot.UniqueId;
			_modificationId = snapshot.ModificationId;
			_groupName = snapshot.GroupName;
			_author = snapshot.Author;
			_description = snapshot.Description;
			_image = snapshot.Image;
			_tags = snapshot.Tags.ToList();
			_modificationDateTime = snapshot.ModificationDateTime;
			_creationDateTime = snapshot.CreationDateTime;
		}

		protected ComponentMetaDataSnapshot CreateMetaDataSnapshot()
		{
			return new ComponentMetaDataSnapshot(_name, _uniqueId, _modificationId, _groupName, _author, _description, _tags, _modificationDateTime, _creationDateTime, _image);
		}

		public void ChangeImage(Bitmap image)
		{
			_image = image;
		}

		public virtual bool CheckTags(IEnumerable<string> tags)
		{
			// True when at least one given tag is in Tags, compared case-sensitively; an empty
			// input gives false.
			return tags.Any(tag => Tags.Contains(tag));
		}

		protected virtual void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
