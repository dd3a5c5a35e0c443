/*
 * Models a screen background that can be edited in a property grid and serialized. It holds a
 * background color, a grid color, an image stretch mode and an image referenced by id in a shared
 * images repository. Setters raise PropertyChanged with the property's name, and Image looks up
 * ImageId in the repository on every read instead of storing the image. Type-descriptor state from
 * the base class comes from the base constructor for new instances, is partly shared with the
 * source for clones, and is rebuilt in OnDeserializedMethod after deserialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors;
using Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors.ImageSelection;
using Jalmenex.LibraryGraphDisplay.Enums;
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.Properties;
using SD = System.Drawing;
using SDD = System.Drawing.Design;

namespace Jalmenex.LibraryGraphDisplay.Models
{
	[Serializable]
	public class ScreenBackground: CustomTypeDescriptorRealization, 
	                               IImageCollectionInfo, INotifyPropertyChanged, IControlElement,
	                               IVisualizationItem, ISelectableElement, ICloneable
	{
		/// <summary>
		/// Both constructors assign a fresh Guid, so a clone gets its own id rather than the
		/// source's.
		/// </summary>
		private readonly Guid _uniqueId;
		private string _name = "ScreenBackground";
        private LimitedStretch _stretch;
		private string _title;

		/// <summary>
		/// Held by reference and shared with clones; Image and DisplayDescriptor dereference it, so
		/// it must be set before either is read.
		/// </summary>
		private ImagesRepository _imageCollection;
		
		public ScreenBackground(ImagesRepository imageCollection, string title):
				base(typeof(ScreenBackground))
		{
			_uniqueId = Guid.NewGuid();
			// Defaults to an opaque light gray background with a black grid and no stretch.
			BackgroundColor = SD.Color.FromArgb(255, 211, 211, 211);
			GridColor = SD.Color.Black;
			_stretch = LimitedStretch.None;
			_imageCollection = imageCollection;
			_title = title;
			_component = this;
		}
		
		/// <summary>
		/// Used only by Clone. The property collection and editors dictionary are the source's own
		/// objects, so source and clone share them. The remaining descriptor fields are queried
		/// again from TypeDescriptor.
		/// </summary>
		private ScreenBackground(
				SD.Color backgroundColor, SD.Color gridColor, LimitedStretch stretch,
				PropertyDescriptorCollection properties,
				Dictionary<Type, object> editors,
				ImagesRepository imageCollection,
				string title):
				base(typeof(ScreenBackground)) {
			_uniqueId = Guid.NewGuid();
			// Fields
			BackgroundColor = backgroundColor;
			GridColor = gridColor;
			_stretch = stretch;
			_imageCollection = imageCollection;
			_title = title;

			// GetType rather than typeof, so a derived instance gets descriptors for its runtime
			// type.
			Type type = GetType();
			_type = type;
			_component = this;
			_typeConverter = TypeDescriptor.GetConverter(type);
			_defaultEvent = TypeDescriptor.GetDefaultEvent(type);
			_defaultProperty = TypeDescriptor.GetDefaultProperty(type);
			_events = TypeDescriptor.GetEvents(type);

			_originalProperties = TypeDescriptor.GetProperties(type);
			_properties = properties;
			_attributes = TypeDescriptor.GetAttributes(type);
			_editors = editors;
		}
		
		[Browsable(false)]
		public ImagesRepository ImageCollection {
			get { return _imageCollection; }
			set {
				_imageCollection = value;
			}
		}
		
		[Browsable(false)]
		public string ImageCollectionTitle {
			get { return Resources.BackgroundImageSelectionTitle; }
		}

        // IMAGE
		[Editor(typeof(ImageSelectionEditor), typeof(SDD.UITypeEditor))]
		[TypeConverter(typeof(NullToStringConverter))]
		[LocalizableDisplayName("PgElementBackgroundImage")]
		[LocalizableCategory("PgGroupBackground")]
		public ImageInfo Image {
			get {
				// Resolved on each read, so a change to ImageId or the repository shows up
				// immediately. What comes back for Guid.Empty is up to GetImage.
				return _imageCollection.GetImage(ImageId);
			}
			set {
				// Assigning null clears the reference to Guid.Empty. Only "Image" is raised here;
				// setting ImageId directly raises no notification.
				ImageId = value != null ? value.Id : Guid.Empty;
				OnPropertyChanged("Image");
			}
		}
		
		// BACKGROUND COLOR
		[LocalizableDisplayName("PgElementBackgroundColor")]
		[LocalizableCategory("PgGroupBackground")]
		public SD.Color BackgroundColor { 
			get { return _backgroundColor; } 
			set { 
				_backgroundColor = value;
				OnPropertyChanged("BackgroundColor");
			} 
		}
		
		// GRID COLOR
		[LocalizableDisplayName("PgElementGridColor")]
		[LocalizableCategory("PgGroupGrid")]
		public SD.Color GridColor { 
			get { return _gridColor; } 
			set { 
				_gridColor = value;
				OnPropertyChanged("GridColor");
			} 
		}
		
		// BACKGROUND IMAGE STRETCH
		[LocalizableDisplayName("PgElementAlignment")]
		[LocalizableCategory("PgGroupBackground")]
		[TypeConverter(typeof(EnumToStringConverter))]
		public LimitedStretch BackgroundImageStretch { 
			get { return _stretch; } 
			set { 
				_stretch = value;
				OnPropertyChanged("BackgroundImageStretch");
			} 
		}

		private SD.Color _backgroundColor;

		private SD.Color _gridColor;
		
		/// <summary>
		/// Kept out of serialization, so a deserialized instance has no subscribers until handlers
		/// are attached again.
		/// </summary>
		[field:NonSerialized] public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void OnPropertyChanged(string propertyName) {
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		#region IElementObjectsProvider-реализация
        public IEnumerable<IElementProperty> GetElementProperties() 
        {
            // Element properties are an always-empty sequence for this type.
            yield break;
        }
        
        public TInterface GetElementInterface<TInterface>() 
        	where TInterface: class
        {
        	// Yields null when this instance does not implement TInterface.
        	return this as TInterface;
        }

        public void VerifyValue(ref object value, IPropertyValidator validator)
        {
	        // With a null validator the value passes unchanged; otherwise the validator may
	        // replace it through the ref parameter.
	        if (validator != null) 
				validator.Validate(ref value, this);
        }
		#endregion
		
		#region IControlElement-реализация
		[Browsable(false)]
		public string Name {
			get { return _name; }
		}
		[Browsable(false)]
		public Guid UniqueId {
			get {return _uniqueId;}
		}
		
		[Browsable(false)]
		public string Title {
			get { return _title; }
			set { _title = value; }
		}
		
		public object GetSelectableElementProperty() {
			return this;
		}
		#endregion
		
		#region IDisplayDescriptor
		/// <summary>
		/// Runs after deserialization and fills the descriptor caches again from the runtime type.
		/// </summary>
		[OnDeserialized]
		private void OnDeserializedMethod(StreamingContext context) {
			Type type = GetType();
			_type = type;
			Component = this;
			_typeConverter = TypeDescriptor.GetConverter(type);
			_defaultEvent = TypeDescriptor.GetDefaultEvent(type);
			_defaultProperty = TypeDescriptor.GetDefaultProperty(type);
			_events = TypeDescriptor.GetEvents(type);

			List<PropertyDescriptor>originalPropertyList = new List<PropertyDescriptor>();
			_originalProperties = TypeDescriptor.GetProperties(type);
			// Properties marked Browsable(false), such as ImageId, Title and ImageCollection, are
			// left out, so the grid shows only the image, colors and stretch.
			foreach(PropertyDescriptor pd in _originalProperties) {
				if (pd.IsBrowsable)
					originalPropertyList.Add(pd);
			}
			
			_properties = new PropertyDescriptorCollection(originalPropertyList.ToArray());
			_attributes = TypeDescriptor.GetAttributes(type);
			// Keyed by editor kind, and holds an entry only for each of the three kinds that
			// TypeDescriptor actually finds for the type.
			_editors = new Dictionary<Type, object>();
			object editor = TypeDescriptor.GetEditor(type, typeof(SDD.UITypeEditor));
			if (editor != null) {
				_editors.Add(typeof(SDD.UITypeEditor), editor);
			}
			editor = TypeDescriptor.GetEditor(type, typeof(ComponentEditor));
			if (editor != null) {
				_editors.Add(typeof(ComponentEditor), editor);
			}
			editor = TypeDescriptor.GetEditor(type, typeof(InstanceCreationEditor));
			if (editor != null) {
				_editors.Add(typeof(InstanceCreationEditor), editor);
			}
		}
		#endregion
		
		#region ImageInfoCollection
		[Browsable(false)]
		public Guid ImageId { get; set; }
		
		[Browsable(false)]
		public IDisplayDescriptor DisplayDescriptor {
			get { return _imageCollection.GetDisplayDescriptor(); }
		}
		#endregion

		#region ICloneable implementation
		public object Clone() {
			var clone = new ScreenBackground(this.BackgroundColor, this.GridColor, this._stretch,
				                          this._properties, this._editors,
				                          this._imageCollection, this.Title);
			// The constructor has no image parameter, so the id is copied afterwards; the clone
			// then points at the same image in the same repository.
			clone.ImageId = this.ImageId;
			return clone;
		}
		#endregion
	}
}
