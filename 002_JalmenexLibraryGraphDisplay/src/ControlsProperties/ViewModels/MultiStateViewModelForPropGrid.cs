/*
 * Builds a property-grid view of a multi-state element and keeps one rendered preview image per
 * state color. The constructor walks the element's property elements and keeps references to the
 * size, color, background, state and ImageID slots. It wraps every entry except the ImageID and
 * StatesCount ones as grid descriptors, then renders an initial image for each state color that is
 * present. Color and background handlers re-render through ReRender, which adds the new bitmap to
 * RenderedImages; each then drops the previous image and stores the new Id in the matching ImageID
 * slot. Width and Height changes only restart a one-shot timer, and its elapse re-renders every
 * state on the UI context captured at construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Timers;
using System.Windows;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.ImageSelection;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Factories;
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.Models;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels
{
    public class MultiStateViewModelForPropGrid : ViewModelForPropertyGrid, IImageCollectionInfo
    {
        readonly ICustomTypeDescriptor _customTypeDescriptor;
        readonly INotifyPropertyChanged _notifyPropertyChanged;
        readonly ICloneable _cloneable;
        /// <summary>
        /// Property elements found by name in the constructor; those the control lacks stay null,
        /// and the null checks on the color fields decide which state images get rendered.
        /// </summary>
        BasePropertyElement _imageID1, _imageID2, _imageID3, _imageID4;
        BasePropertyElement _color1, _color2, _color3, _color4;
        BasePropertyElement _backColor;
        BasePropertyElement _state;
        BasePropertyElement _width, _height;

        [NonSerialized]
        readonly CommonResources _resources;
        private ImageInfo _image;

        public MultiStateViewModelForPropGrid(GraphicInterfaces.IControl decoratedControl, CommonResources commonResources, IHostProject host)
            : base(decoratedControl, commonResources, host, null)
        {
            _resources = commonResources ?? throw new ArgumentNullException("commonResources");
            // One-shot: each Start yields at most one Elapsed, and SizeOnValueChanged also stops
            // the timer after its work.
            _timer.AutoReset = false;
            _customTypeDescriptor = decoratedControl as ICustomTypeDescriptor;
            _notifyPropertyChanged = this;
            _cloneable = decoratedControl as ICloneable;
            var properties = new List<PropertyDescriptor>();
            foreach (BasePropertyElement property in decoratedControl.Properties)
            {
                switch (property.Name)
                {
                    case "Width":
                        _width = property;
                        _width.ValueChanged += TimerReloadOnValueChanged;
                        // Each instance has its own timer, so one elapse re-renders only the
                        // images of this instance.
                        _timer.Elapsed += SizeOnValueChanged;
                        break;
                    case "Height":
                        _height = property;
                        _height.ValueChanged += TimerReloadOnValueChanged;
                        _timer.Elapsed += SizeOnValueChanged;
                        break;
                    case "ImageID1":
                        _imageID1 = property;
                        break;
                    case "ImageID2":
                        _imageID2 = property;
                        break;
                    case "ImageID3":
                        _imageID3 = property;
                        break;
                    case "ImageID4":
                        _imageID4 = property;
                        break;
                    case "FirstStateColor":
                        _color1 = property;
                        _color1.ValueChanged += FirstStateColorOnValueChanged;
                        break;
                    case "SecondStateColor":
                        _color2 = property;
                        _color2.ValueChanged += SecondStateColorOnValueChanged;
                        break;
                    case "ThirdStateColor":
                        _color3 = property;
                        _color3.ValueChanged += ThirdStateColorOnValueChanged;
                        break;
                    case "FourthStateColor":
                        _color4 = property;
                        _color4.ValueChanged += FourthStateColorOnValueChanged;
                        break;
                    case "BackgroundColor":
                        _backColor = property;
                        _backColor.ValueChanged += BackgroundColorOnValueChanged;
                        break;
                    case "State":
                        _state = property;
                        break;
                }
                // ImageID1 to ImageID5 are coerced to a Guid (null or non-Guid becomes Guid.Empty)
                // and, like StatesCount, get no grid descriptor.
                if (property.Name == "ImageID1" || property.Name == "ImageID2" || property.Name == "ImageID3" || property.Name == "ImageID4" || property.Name == "ImageID5")
                {
                    property.Value = (property.Value as Guid?).GetValueOrDefault();
                }
                else if (property.Name == "StatesCount")
                {
                    // Опция hide!
                }
                else
                {
                    var propDefaultValue = property.DefaultValue;
                    // The element's own metadata is turned into attributes so the grid shows its
                    // category, name, description and read-only state.
                    var propAttributes = new Attribute[]
                        {
                            new CategoryAttribute(property.Category),
                            new DisplayNameAttribute(property.DisplayName),
                            new DescriptionAttribute(property.Description),
                            new ReadOnlyAttribute(property.IsReadOnly)
                        };

                    // Each public property of the element's runtime type becomes a descriptor. Its
                    // own attributes come first, and a metadata attribute is added only if the
                    // property has none of that type. For example, an inner property that already
                    // has a DisplayNameAttribute keeps it, and the element's DisplayName is
                    // dropped for it.
                    var innerProperties = property.GetType().GetProperties();
                    properties.AddRange(innerProperties.Select(innerProperty => new
                    {
                        innerProperty,
                        innerAttrsList = innerProperty.GetCustomAttributes(true).Cast<Attribute>().Concat(propAttributes.Where(attribute => !Attribute.IsDefined(innerProperty, attribute.GetType()))).ToArray()
                    })
                                                             .Select(a => new ElementPropertyDescriptor(property, a.innerProperty, propDefaultValue, a.innerAttrsList)));
                }
            }

            // Runs after the loop so that every slot field is assigned and the element is complete
            // before ReRender clones it.
            if (_color1 != null)
            {
                // The color value must be a non-null Color; the first state's image Id is assigned
                // through ImageId, which writes to the same ImageID1 slot.
                var image = ReRender("FirstStateColoredMultistate", new Color?(((Color?)_color1.Value).Value), null);

                ImageId = image.Id;
                _imageID1.Value = image.Id;
            }
            if (_color2 != null)
            {
                var image = ReRender("SecondStateColoredMultistate", new Color?(((Color?)_color2.Value).Value), null);

                _imageID2.Value = image.Id;
            }
            if (_color3 != null)
            {
                var image = ReRender("ThirdStateColoredMultistate", new Color?(((Color?)_color3.Value).Value), null);

                _imageID3.Value = image.Id;
            }
            if (_color4 != null)
            {
                var image = ReRender("FourthStateColoredMultistate", new Color?(((Color?)_color4.Value).Value), null);

                _imageID4.Value = image.Id;
            }

            _thisPropertyDescriptorCollection = new PropertyDescriptorCollection(properties.ToArray());
        }

        /// <summary>
        /// Debounce: Start arms the timer, and setting Interval on a running System.Timers.Timer
        /// restarts its count. Changes at 0 ms and 1000 ms therefore give a single elapse at 2500
        /// ms.
        /// </summary>
        private void TimerReloadOnValueChanged(object sender, PropertyValueEventArgs e)
        {
            _timer.Start();
            _timer.Interval = 1500;
        }

        /// <summary>
        /// Re-renders only the first state's image with the new color. No background is passed, so
        /// the clone's BackgroundColor is not overwritten.
        /// </summary>
        private void FirstStateColorOnValueChanged(object sender, PropertyValueEventArgs myPropertyValueEventArgs)
        {
            var property = sender as BasePropertyElement;
            if (property == null)
                throw new ArgumentNullException("FirstStateColorOnValueChanged(object sender is Null");
            if (!(property.Value is Color))
            {
                throw new ArgumentException("FirstStateColor is not Color");
            }
            var colorValue = (Color?)property.Value;
            var image = ReRender("FirstStateColoredMultistate", new Color?(colorValue.Value), null);

            // Order matters: the new image is added by ReRender first, and the old one is found by
            // the slot's current Id before that Id is overwritten. Once the Id is overwritten, the
            // old image can no longer be looked up here.
            _resources.RenderedImages.Images.Remove(_resources.RenderedImages.GetImage(ImageId));
            ImageId = image.Id;
            _imageID1.Value = image.Id;

            RaisePropertyChanged("FirstStateColor");
            RaisePropertyChanged("Image");
            RaisePropertyChanged("ImageId");
            RaisePropertyChanged("ImageID");
        }

        private void SecondStateColorOnValueChanged(object sender, PropertyValueEventArgs myPropertyValueEventArgs)
        {
            var property = sender as BasePropertyElement;
            if (property == null)
                throw new ArgumentException("SecondStateColorOnValueChanged(object sender is Null");
            if (!(property.Value is Color))
            {
                throw new ArgumentException("SecondStateColor is not Color");
            }
            var colorValue = (Color?)property.Value;
            var image = ReRender("SecondStateColoredMultistate", new Color?(colorValue.Value), null);

            // Same render, remove and store sequence as the first state, for slot 2; the old Id is
            // read by direct cast, so the slot must hold a Guid.
            _resources.RenderedImages.Images.Remove(_resources.RenderedImages.GetImage((Guid)_imageID2.Value));
            _imageID2.Value = image.Id;
            RaisePropertyChanged("SecondStateColor");
        }

        private void ThirdStateColorOnValueChanged(object sender, PropertyValueEventArgs myPropertyValueEventArgs)
        {
            var property = sender as BasePropertyElement;
            if (property == null)
                throw new ArgumentNullException("ThirdStateColorOnValueChanged(object sender is Null");
            if (!(property.Value is Color))
            {
                throw new ArgumentException("ThirdStateColor is not Color");
            }
            var colorValue = (Color?)property.Value;
            var image = ReRender("ThirdStateColoredMultistate", new Color?(colorValue.Value), null);

            // Slot 3 follows the same sequence, and its old Guid is read before being replaced.
            _resources.RenderedImages.Images.Remove(_resources.RenderedImages.GetImage((Guid)_imageID3.Value));
            _imageID3.Value = image.Id;
            RaisePropertyChanged("ThirdStateColor");
        }

        private void FourthStateColorOnValueChanged(object sender, PropertyValueEventArgs myPropertyValueEventArgs)
        {
            var property = sender as BasePropertyElement;
            if (property == null)
                throw new ArgumentException("FourthStateColorOnValueChanged(object sender is Null");
            if (!(property.Value is Color))
            {
                throw new ArgumentException("FourthStateColor is not Color");
            }
            var colorValue = (Color?)property.Value;
            var image = ReRender("FourthStateColoredMultistate", new Color?(colorValue.Value), null);

            // Slot 4 follows the same sequence.
            _resources.RenderedImages.Images.Remove(_resources.RenderedImages.GetImage((Guid)_imageID4.Value));
            _imageID4.Value = image.Id;
            RaisePropertyChanged("FourthStateColor");
        }

        private void BackgroundColorOnValueChanged(object sender, PropertyValueEventArgs myPropertyValueEventArgs)
        {
            var property = sender as BasePropertyElement;
            if (property == null)
                throw new ArgumentException("BackgroundColorOnValueChanged(object sender is Null");
            if (!(property.Value is Color))
            {
                throw new ArgumentException("BackgroundColor is not Color");
            }
            // Every present state is re-rendered with the new background, each with the same
            // remove-old and store-new-Id sequence as the color handlers.
            var backgroundValue = ((Color?)property.Value).Value;
            if (_color1 != null)
            {
                var image = ReRender("FirstStateColoredMultistate", new Color?(((Color?)_color1.Value).Value), new Color?(backgroundValue));
                _resources.RenderedImages.Images.Remove(_resources.RenderedImages.GetImage(ImageId));
                ImageId = image.Id;
                _imageID1.Value = image.Id;			
            }
            if (_color2 != null)
            {
                var image = ReRender("SecondStateColoredMultistate", new Color?(((Color?)_color2.Value).Value), new Color?(backgroundValue));
                _resources.RenderedImages.Images.Remove(_resources.RenderedImages.GetImage((Guid)_imageID2.Value));
                _imageID2.Value = image.Id;
            }
            if (_color3 != null)
            {
                var image = ReRender("ThirdStateColoredMultistate", new Color?(((Color?)_color3.Value).Value), new Color?(backgroundValue));
                _resources.RenderedImages.Images.Remove(_resources.RenderedImages.GetImage((Guid)_imageID3.Value));
                _imageID3.Value = image.Id;
            }

            if (_color4 != null)
            {
                var image = ReRender("FourthStateColoredMultistate", new Color?(((Color?)_color4.Value).Value), new Color?(backgroundValue));
                _resources.RenderedImages.Images.Remove(_resources.RenderedImages.GetImage((Guid)_imageID4.Value));
                _imageID4.Value = image.Id;
                RaisePropertyChanged("FourthStateColor");
            }

            RaisePropertyChanged("Image");
            RaisePropertyChanged("ImageId");
            RaisePropertyChanged("ImageID");
            RaisePropertyChanged("FirstStateColor");
            RaisePropertyChanged("SecondStateColor");
            RaisePropertyChanged("ThirdStateColor");
        }

        /// <summary>
        /// Runs when the timer elapses after a size change; the work is passed to the context (the
        /// UI thread) that created this instance.
        /// </summary>
        private void SizeOnValueChanged(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            // Timer events arrive on a pool thread, so the call is re-posted to the captured
            // context and this invocation returns. With no captured context, the work runs on the
            // timer thread.
            if (_uiContext != null && System.Threading.SynchronizationContext.Current != _uiContext)
            {
                _uiContext.Post(_ => SizeOnValueChanged(sender, elapsedEventArgs), null);
                return;
            }
            // Reads the current background so that the size-triggered re-render keeps it; a
            // BackgroundColor property element holding a Color is required here.
            var backgroundValue = ((Color?)_backColor.Value).Value;
            if (_color1 != null)
            {
                var image = ReRender("FirstStateColoredMultistate", new Color?(((Color?)_color1.Value).Value), new Color?(backgroundValue));
                _resources.RenderedImages.Images.Remove(_resources.RenderedImages.GetImage(ImageId));
                ImageId = image.Id;
                _imageID1.Value = image.Id;
            }
            if (_color2 != null)
            {
                var image = ReRender("SecondStateColoredMultistate", new Color?(((Color?)_color2.Value).Value), new Color?(backgroundValue));
                _resources.RenderedImages.Images.Remove(_resources.RenderedImages.GetImage((Guid)_imageID2.Value));
                _imageID2.Value = image.Id;
            }
            if (_color3 != null)
            {
                var image = ReRender("ThirdStateColoredMultistate", new Color?(((Color?)_color3.Value).Value), new Color?(backgroundValue));
                _resources.RenderedImages.Images.Remove(_resources.RenderedImages.GetImage((Guid)_imageID3.Value));
                _imageID3.Value = image.Id;
            }
            if (_color4 != null)
            {
                var image = ReRender("FourthStateColoredMultistate", new Color?(((Color?)_color4.Value).Value), new Color?(backgroundValue));
                _resources.RenderedImages.Images.Remove(_resources.RenderedImages.GetImage((Guid)_imageID4.Value));
                _imageID4.Value = image.Id;
                RaisePropertyChanged("FourthStateColor");
            }
            // Stopping here, after all renders, leaves the timer idle until the next size change
            // starts it.
            _timer.Stop();
        }

        /// <summary>
        /// Renders a clone of the element rather than the element itself, so the bound control's
        /// properties are left unchanged.
        /// </summary>
        ImageInfo ReRender(string name, Color? mainColor, Color? backgroundColor)
        {
            var newElement = (VisualElementModel)_cloneable.Clone();
            // Each state color is rendered by placing it in the clone's FirstStateColor slot, so
            // one rendering path serves all four states.
            newElement.GetProperty("FirstStateColor").Value = mainColor;
            if (backgroundColor != null)
                newElement.GetProperty("BackgroundColor").Value = backgroundColor;
            // mainColor must be non-null here, because .Value is read for the renderer.
            var bitmapElement = LibraryElementBitmapRenderer.RenderControlView(newElement, mainColor.Value);
            var new_bitmapElement = new Bitmap(bitmapElement);

            // The copy is taken over the full size in 32-bit ARGB. For a 64x32 render, the
            // ImageInfo description becomes "64x32".
            var cloned = new_bitmapElement.Clone(new System.Drawing.Rectangle(0, 0, bitmapElement.Width, bitmapElement.Height), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            var imageInfo = new ImageInfo(cloned,
                name,
                $"{cloned.Width}x{cloned.Height}", System.Windows.Media.Stretch.Uniform);
            // Every call adds a new entry; the callers remove the image it replaces.
            _resources.RenderedImages.Images.Add(imageInfo);
            return imageInfo;
        }

        /// <summary>
        /// Backed directly by the ImageID1 slot, where a non-Guid value reads as Guid.Empty; there
        /// is no separate field.
        /// </summary>
        public Guid ImageId
        {
            get { return (_imageID1.Value as Guid?).GetValueOrDefault(); }
            set
            {
                 _imageID1.Value = value;
            }
        }

        /// <summary>
        /// Each instance has its own timer with a 1500 ms interval.
        /// </summary>
        readonly Timer _timer = new Timer(1500);
        /// <summary>
        /// Captured by the field initializer on the thread that constructs the instance, and null
        /// if that thread has no synchronization context.
        /// </summary>
        readonly System.Threading.SynchronizationContext _uiContext = System.Threading.SynchronizationContext.Current;

        /// <summary>
        /// The image collection here is RenderedImages, the repository that ReRender fills.
        /// </summary>
        public IDisplayDescriptor DisplayDescriptor { get { return _resources.RenderedImages.GetDisplayDescriptor(); } }
        public ImagesRepository ImageCollection { get { return _resources.RenderedImages; } }
        public string ImageCollectionTitle { get { return Properties.Resources.ElementImageSelectionTitle; } }

        /// <summary>
        /// A plain stored value that is independent of ImageId and the rendered images.
        /// </summary>
        public ImageInfo Image
        {
            get { return _image; }
            set { _image = value; }
        }


        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The decorated control's result is discarded; the collection built in the constructor
            // is returned for any attribute filter.
            _customTypeDescriptor.GetProperties(attributes);
            return _thisPropertyDescriptorCollection;
        }

        

        public override PropertyDescriptorCollection GetProperties()
        {
            return _thisPropertyDescriptorCollection;
        }
    }
}
