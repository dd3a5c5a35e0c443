/*
 * Holds a screen's background settings (fill colour, grid colour, background image and how the
 * image stretches) and exposes them as editable properties through the custom type descriptor
 * base, raising PropertyChanged from each setter except ImageId. The image is stored only as
 * ImageId and is looked up through ImageCollection each time Image is read. Clone passes the
 * current descriptor collection and editor dictionary to the private constructor, so the copy
 * shares those objects with its source. After binary deserialization, OnDeserializedMethod
 * rebuilds the type metadata, the browsable property list and the editor map from the runtime
 * type.
 */
namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic {
    using System;
    using ControlsProperties.Editors;
    using Jalmenex.LibraryGraphDisplay.Enums;
    using Classes;
    using ControlsProperties.Editors.ImageSelection;
    using GraphicInterfaces;
    using Models;
    using Properties;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Runtime.Serialization;
    using Interfaces;

    /// <summary>Properties that represent screen background.</summary>
    [Serializable]
    public class ScreenBackground : CustomTypeDescriptorRealization, IImageCollectionInfo, INotifyPropertyChanged, IControl, ICloneable {

        #region Members

        private LimitedStretch _stretch;

        private Color _backgroundColor;

        private Color _gridColor;

        /// <summary>
        /// The attribute targets the event's backing field, so subscribers are not serialized with
        /// the object and a deserialized instance starts with no handlers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        [Browsable(false)]
        public String Name {
            // Fixed, read-only value; every instance reports the same name.
            get;
        } = "ScreenBackground";

        public ScreenBackground(ImagesRepository imageCollection, string title)
            : base(typeof(ScreenBackground)) {
            // A fresh Guid per construction; Clone goes through a constructor too, so a clone's Id
            // differs from its source's.
            UniqueId = Guid.NewGuid();

            BackgroundColor = Color.White;
            GridColor = Color.Black;
            // Assigned to the field directly, so no BackgroundImageStretch notification is raised
            // here; the two colour setters above do raise PropertyChanged, but nothing can have
            // subscribed yet.
            _stretch = LimitedStretch.None;

            ImageCollection = imageCollection;
            Title = title;
            // Only _component is assigned here; the private constructor below fills the remaining
            // descriptor fields itself.
            _component = this;
        }

        private ScreenBackground(Color backgroundColor, Color gridColor, LimitedStretch stretch,
            PropertyDescriptorCollection properties, Dictionary<Type, object> editors, ImagesRepository imageCollection, string title)
            : base(typeof(ScreenBackground)) {
            UniqueId = Guid.NewGuid();
            BackgroundColor = backgroundColor;
            GridColor = gridColor;
            _stretch = stretch;

            ImageCollection = imageCollection;
            Title = title;

            Type t = GetType();
            _type = t;
            _component = this;
            _typeConverter = TypeDescriptor.GetConverter(t);
            _defaultEvent = TypeDescriptor.GetDefaultEvent(t);
            _defaultProperty = TypeDescriptor.GetDefaultProperty(t);
            _events = TypeDescriptor.GetEvents(t);
            _originalProperties = TypeDescriptor.GetProperties(t);
            // The caller's collection and dictionary are kept by reference, not copied, so changes
            // to either are seen by the clone and its source alike.
            _properties = properties;
            _attributes = TypeDescriptor.GetAttributes(t);
            _editors = editors;
        }

        #region Methods

        protected virtual void OnPropertyChanged(string propertyName) {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a NullReferenceException.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Runs after the formatter has restored the fields, and derives the descriptor state again
        /// from GetType().
        /// </summary>
        [OnDeserialized]
        private void OnDeserializedMethod(StreamingContext context)
        {
            Type t = GetType();
            _type = t;
            Component = this;
            _typeConverter = TypeDescriptor.GetConverter(t);
            _defaultEvent = TypeDescriptor.GetDefaultEvent(t);
            _defaultProperty = TypeDescriptor.GetDefaultProperty(t);
            _events = TypeDescriptor.GetEvents(t);
            var browsableProperties = new List<PropertyDescriptor>();
            _originalProperties = TypeDescriptor.GetProperties(t);
            // Only browsable descriptors are kept, so members marked Browsable(false), such as
            // Name, ImageCollection, UniqueId and ImageId, are left out of _properties but remain
            // in _originalProperties.
            foreach (PropertyDescriptor descriptor in _originalProperties) {
                if (descriptor.IsBrowsable)
                    browsableProperties.Add(descriptor);
            }
            _properties = new PropertyDescriptorCollection(browsableProperties.ToArray());
            _attributes = TypeDescriptor.GetAttributes(t);
            _editors = new Dictionary<Type, object>();
            // One lookup per editor base type; a type with no registered editor is skipped. The
            // dictionary is new, so Add cannot hit a duplicate key.
            foreach (var editorBaseType in new[] { typeof(UITypeEditor), typeof(ComponentEditor), typeof(InstanceCreationEditor) }) {
                var editor = TypeDescriptor.GetEditor(t, editorBaseType);
                if (editor != null)
                    _editors.Add(editorBaseType, editor);
            }
        }
        #endregion

        #region Image properties
        #region IImageCollectionInfo members

        [Browsable(false)]
        public ImagesRepository ImageCollection { get; set; }

        [Browsable(false)]
        public string ImageCollectionTitle {
            get { return Resources.BackgroundImageSelectionTitle; }
        }

        /// <summary>Id of background image.</summary>
        [Editor(typeof(ImageSelectionEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(NullToStringConverter))]
        [LocalizableDisplayName("PgElementBackgroundImage")]
        [LocalizableCategory("PgGroupBackground")]
        public ImageInfo Image {
            // Needs ImageCollection to be non-null; with no image chosen, ImageId is Guid.Empty
            // and the result depends on GetImage.
            get { return ImageCollection.GetImage(ImageId); }
            set {
                // Null clears the selection to Guid.Empty. Only "Image" is reported, not
                // "ImageId", although ImageId changes too.
                ImageId = value != null ? value.Id : Guid.Empty;
                OnPropertyChanged("Image");
            }
        }

        /// <summary>Background color.</summary>
        [LocalizableDisplayName("PgElementBackgroundColor")]
        [LocalizableCategory("PgGroupBackground")]
        public Color BackgroundColor {
            get { return _backgroundColor; }
            set {
                _backgroundColor = value;
                OnPropertyChanged("BackgroundColor");
            }
        }

        /// <summary>Pen Color which is used for drawing grid.</summary>
        [LocalizableDisplayName("PgElementGridColor")]
        [LocalizableCategory("PgGroupGrid")]
        public Color GridColor {
            get { return _gridColor; }
            set {
                _gridColor = value;
                OnPropertyChanged("GridColor");
            }
        }

        /// <summary>Background image stretch type.</summary>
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

        #endregion
        #endregion

        #region IControl members

        public IEnumerable<IElementProperty> GetElementProperties() {
            // This element contributes no element properties; callers get an empty sequence.
            yield break;
        }

        public TInterface GetElementInterface<TInterface>() where TInterface : class {
            // Returns null when this class does not implement TInterface.
            return this as TInterface;
        }

        public void VerifyValue(ref object value, IPropertyValidator validator) {
            if (validator != null) {
                // The validator may replace the value through the ref parameter; with no validator
                // the value passes through unchanged.
                validator.Validate(ref value, this);
            }
        }

        [Browsable(false)]
        public Guid UniqueId { get; }

        [Browsable(false)]
        public String Title { get; set; }

        public object GetSelectableElementProperty() {
            return this;
        }

        #endregion

        #region Implementation of IImageCollectionInfo

        /// <summary>Guid of image.</summary>
        [Browsable(false)]
        public Guid ImageId { get; set; }

        [Browsable(false)]
        public IDisplayDescriptor DisplayDescriptor {
            // Like Image, this dereferences ImageCollection and fails if it was never set.
            get { return ImageCollection.GetDisplayDescriptor(); }
        }

        #endregion

        #region Implementation of IGraphicObject

        public Guid Id {
            // Same value as UniqueId, so it stays fixed for the object's lifetime.
            get { return UniqueId;}
        }

        #endregion

        /// <summary>
        /// Copies colours, stretch, title, ImageId and the ImageCollection reference; the clone
        /// gets a new UniqueId and no PropertyChanged subscribers.
        /// </summary>
        public object Clone() { return new ScreenBackground(BackgroundColor, GridColor, _stretch, _properties, _editors, ImageCollection, Title) { ImageId = ImageId }; }

        IEnumerable<IElementProperty> IControl.Properties {
            get {
                // Explicit implementation: only reachable through an IControl reference, and every
                // such read throws.
                throw new NotSupportedException();
            }
        }
    }
}
