/*
 * Presents a multistate control element in a property grid and keeps one rendered preview image
 * per state in the shared rendered-image repository. The constructor picks the element's
 * properties out by name, wires change handlers to them, builds the descriptor collection the grid
 * reads, and renders an image for each state color present. A change to one state color rerenders
 * that state. A background change rerenders every state, and so does a width or height change once
 * the 1.5 s timer fires. Each rerender clones the decorated control and renders the clone, adds
 * the new image to the repository, removes the image the old ID points to, and stores the new ID
 * in the matching ImageIDn property.
 */
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Factories;
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.ProgrammableRelay;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Timers;
using System.Collections.Generic;
using Stretch = System.Windows.Media.Stretch;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.ProgrammableRelayGeneral.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.ViewModels.PropertyGrid
{
  public class MultiStateViewModelForPropGrid : ViewModelForPropertyGrid, IImageCollectionInfo
  {
    /// <summary>
    /// One timer per instance; a size change restarts this instance's 1.5 s countdown, and only
    /// this instance's SizeOnValueChanged handler is attached to it.
    /// </summary>
    private readonly Timer _timer = new Timer(1500);
    /// <summary>
    /// Captured on the constructing thread. When the view model is built on a thread with no
    /// synchronization context, this stays null and SizeOnValueChanged runs its rerender on the
    /// timer thread.
    /// </summary>
    private readonly System.Threading.SynchronizationContext _uiContext = System.Threading.SynchronizationContext.Current;
    private readonly IControlElement _decoratedControl;
    private readonly ICustomTypeDescriptor _customTypeDescriptor;
    private readonly INotifyPropertyChanged _notifyPropertyChanged;
    /// <summary>
    /// ReRender clones through this, so the decorated control must implement ICloneable, and its
    /// clone must be a VisualElementModel.
    /// </summary>
    private readonly ICloneable _cloneable;
    /// <summary>
    /// Property objects found by name in the constructor; any the element lacks stay null.
    /// Rendering and the color handlers assume ImageIDn is present whenever the matching state
    /// color is.
    /// </summary>
    private BasePropertyElement _imageID1;
    private BasePropertyElement _imageID2;
    private BasePropertyElement _imageID3;
    private BasePropertyElement _imageID4;
    private BasePropertyElement _color1;
    private BasePropertyElement _color2;
    private BasePropertyElement _color3;
    private BasePropertyElement _color4;
    private BasePropertyElement _backColor;
    private BasePropertyElement _state;
    private BasePropertyElement _width;
    private BasePropertyElement _height;
    [NonSerialized]
    private readonly CommonResources _resources;
    /// <summary>
    /// Backing store for Image, written only by its setter and not tied to ImageId.
    /// </summary>
    private ImageInfo _image;

    public MultiStateViewModelForPropGrid(IControlElement decoratedControl, CommonResources commonResources, ISelectVariableDescriptor selectVariableDescriptor, IVisualizationEditorHost host) : base(decoratedControl, commonResources, selectVariableDescriptor, host)
    {
      _resources = commonResources ?? throw new ArgumentNullException("commonResources");
      _decoratedControl = decoratedControl;
      // Fires once per Start, so each debounced size change gives one rerender pass for each
      // attached Elapsed handler.
      _timer.AutoReset = false;
      _customTypeDescriptor = decoratedControl as ICustomTypeDescriptor;
      _notifyPropertyChanged = (INotifyPropertyChanged)this;
      _cloneable = decoratedControl as ICloneable;
      // Grid descriptors, built from every element property except the image IDs and StatesCount.
      List<PropertyDescriptor> props = new List<PropertyDescriptor>();
      foreach (IElementProperty elementProperty in decoratedControl.GetElementProperties())
      {
        // Every element property must be a BasePropertyElement, or this cast throws.
        var property = (BasePropertyElement)elementProperty;
        switch (property.Name)
        {
          case "Width":
            _width = property;
            _width.ValueChanged += this.TimerReloadOnValueChanged;
            // The Elapsed handler is added once for Width and again for Height, so when both exist
            // a single timer tick rerenders all images twice; Elapsed runs on a thread-pool
            // thread, and the handler passes itself on to the UI thread.
            _timer.Elapsed += this.SizeOnValueChanged;
            break;
          case "Height":
            _height = property;
            _height.ValueChanged += this.TimerReloadOnValueChanged;
            _timer.Elapsed += this.SizeOnValueChanged;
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
            _color1.ValueChanged += this.FirstStateColorOnValueChanged;
            break;
          case "SecondStateColor":
            _color2 = property;
            _color2.ValueChanged += this.SecondStateColorOnValueChanged;
            break;
          case "ThirdStateColor":
            _color3 = property;
            _color3.ValueChanged += this.ThirdStateColorOnValueChanged;
            break;
          case "FourthStateColor":
            _color4 = property;
            _color4.ValueChanged += this.FourthStateColorOnValueChanged;
            break;
          case "BackgroundColor":
            _backColor = property;
            _backColor.ValueChanged += this.BackgroundColorOnValueChanged;
            break;
          case "State":
            _state = property;
            break;
        }

        // Image IDs are normalized to a Guid, with a null or non-Guid value becoming
        // default(Guid). They are kept out of the grid; ImageID5 is included in the check.
        if (property.Name == "ImageID1" || property.Name == "ImageID2" || property.Name == "ImageID3" ||
            property.Name == "ImageID4" || property.Name == "ImageID5")
        {
          property.Value = (Guid) (property.Value as Guid? ?? default(Guid));
          continue;
        }

        // StatesCount gets no descriptor, so it never shows in the grid.
        if (property.Name == "StatesCount")
        {
          continue;
        }

        var defVal = property.DefaultValue;
        // Attributes taken from the element itself, offered to every descriptor made for it below.
        var reqAttrs = new Attribute[]
                       {
                         new CategoryAttribute(property.Category), 
                         new DisplayNameAttribute(property.DisplayName), new DescriptionAttribute(property.Description), 
                         new ReadOnlyAttribute(property.IsReadOnly)
                       };

        var propInfos = property.GetType().GetProperties();
        // Makes one descriptor per public property of the element's runtime type. Each carries
        // that property's own attributes plus each element attribute whose type it does not
        // already define, so the property's own attribute wins: an inner property with its own
        // CategoryAttribute keeps that category and drops the element's. All of them share the
        // element's default value.
        props.AddRange(propInfos.Select(innerProperty => new
                                                         {
                                                           innerProperty, 
                                                           innerAttrsList = innerProperty.GetCustomAttributes(true)
                                                                                         .Cast<Attribute>()
                                                                                         .Concat(
                                                                                           reqAttrs.Where(
                                                                                             attribute =>
                                                                                               !Attribute.IsDefined(
                                                                                                 innerProperty,
                                                                                                 attribute.GetType())))
                                                                                         .ToArray()
                                                         }).Select(a => new ElementPropertyDescriptor(property, 
                                                                                                      a.innerProperty, 
                                                                                                      defVal, a.innerAttrsList)));
                                                                                                      
      }
      // Initial render of each state present, with no background argument. Each state color must
      // hold a Color, because reading .Value of a null Color? throws.
      if (_color1 != null)
      {
        var img = this.ReRender("FirstStateColoredMultistate", ((Color?)_color1.Value).Value, null);
        // The first state's image is also the one exposed through ImageId.
        ImageId = img.Id;
        _imageID1.Value = img.Id;
      }
      if (_color2 != null)
      {
        var img = this.ReRender("SecondStateColoredMultistate", ((Color?)_color2.Value).Value, null);
        _imageID2.Value = img.Id;
      }
      if (_color3 != null)
      {

        var img = this.ReRender("ThirdStateColoredMultistate", ((Color?)_color3.Value).Value, null);
        _imageID3.Value = img.Id;
      }
      if (_color4 != null)
      {

        var img = this.ReRender("FourthStateColoredMultistate", ((Color?)_color4.Value).Value, null);
        _imageID4.Value = img.Id;
      }
      // Both GetProperties overloads return this collection, which does not change after
      // construction.
      _thisPropertyDescriptorCollection = new PropertyDescriptorCollection(props.ToArray());
    }

    /// <summary>
    /// Called on each Width or Height change. Start enables the timer, and assigning Interval while
    /// it is enabled restarts the count. A Width change at 0 s followed by a Height change at 1 s
    /// therefore makes the timer fire at 2.5 s.
    /// </summary>
    private void TimerReloadOnValueChanged(object sender, PropertyValueEventArgs e)
    {
      _timer.Start();
      _timer.Interval = 1500;
    }

    private void FirstStateColorOnValueChanged(object sender, PropertyValueEventArgs myPropertyValueEventArgs)
    {
      // Throws when the sender is not a BasePropertyElement or its value is not a Color.
      var myBasePropertyElement = sender as BasePropertyElement;
      if (myBasePropertyElement == null)
      {
        throw new ArgumentNullException("FirstStateColorOnValueChanged(object sender is Null");
      }

      if (!(myBasePropertyElement.Value is Color))
      {
        throw new ArgumentException("FirstStateColor is not Color");
      }

      // No background argument is passed, so the clone keeps its own background.
      ImageInfo img = this.ReRender("FirstStateColoredMultistate",
                                    ((Color?)myBasePropertyElement.Value).Value,
                                    null);
      // Order matters: ReRender has already added the new image, the old one is found through the
      // still-unchanged ImageId and removed, and only then does the ID move to the new image.
      this._resources.RenderedImages.Images.Remove(this._resources.RenderedImages.GetImage(ImageId));
      ImageId = img.Id;
      _imageID1.Value = img.Id;
      // The first state raises its color name plus both spellings of the ID name and Image; the
      // other state handlers raise only their own color name.
      RaisePropertyChanged("FirstStateColor");
      RaisePropertyChanged("Image");
      RaisePropertyChanged("ImageId");
      RaisePropertyChanged("ImageID");
    }

    private void SecondStateColorOnValueChanged(object sender, PropertyValueEventArgs myPropertyValueEventArgs)
    {
      var myBasePropertyElement = sender as BasePropertyElement;
      if (myBasePropertyElement == null)
      {
        throw new ArgumentException("SecondStateColorOnValueChanged(object sender is Null");
      }

      if (!(myBasePropertyElement.Value is Color))
      {
        throw new ArgumentException("SecondStateColor is not Color");
      }

      ImageInfo img = this.ReRender("SecondStateColoredMultistate",
                                    ((Color?)myBasePropertyElement.Value).Value,
                                    null);
      // The old image is looked up by the ID still held in _imageID2 before it is overwritten;
      // that value must be a Guid for the unboxing cast.
      this._resources.RenderedImages.Images.Remove(
        this._resources.RenderedImages.GetImage((Guid)_imageID2.Value));
      _imageID2.Value = img.Id;
      RaisePropertyChanged("SecondStateColor");
    }

    private void ThirdStateColorOnValueChanged(object sender, PropertyValueEventArgs myPropertyValueEventArgs)
    {
      var myBasePropertyElement = sender as BasePropertyElement;
      if (myBasePropertyElement == null)
      {
        throw new ArgumentNullException("ThirdStateColorOnValueChanged(object sender is Null");
      }

      if (!(myBasePropertyElement.Value is Color))
      {
        throw new ArgumentException("ThirdStateColor is not Color");
      }

      ImageInfo img = this.ReRender("ThirdStateColoredMultistate",
                                    ((Color?)myBasePropertyElement.Value).Value,
                                    null);
      this._resources.RenderedImages.Images.Remove(
        this._resources.RenderedImages.GetImage((Guid)_imageID3.Value));
      _imageID3.Value = img.Id;
      RaisePropertyChanged("ThirdStateColor");
    }

    private void FourthStateColorOnValueChanged(object sender, PropertyValueEventArgs myPropertyValueEventArgs)
    {
      var myBasePropertyElement = sender as BasePropertyElement;
      if (myBasePropertyElement == null)
      {
        throw new ArgumentException("FourthStateColorOnValueChanged(object sender is Null");
      }

      if (!(myBasePropertyElement.Value is Color))
      {
        throw new ArgumentException("FourthStateColor is not Color");
      }

      ImageInfo img = this.ReRender("FourthStateColoredMultistate",
                                    ((Color?)myBasePropertyElement.Value).Value,
                                    null);
      this._resources.RenderedImages.Images.Remove(
        this._resources.RenderedImages.GetImage((Guid)_imageID4.Value));
      _imageID4.Value = img.Id;
      RaisePropertyChanged("FourthStateColor");
    }

    /// <summary>
    /// Rerenders every present state with its own color on the new background, swapping each image
    /// in the repository as the single-state handlers do.
    /// </summary>
    private void BackgroundColorOnValueChanged(object sender, PropertyValueEventArgs myPropertyValueEventArgs)
    {
      var myBasePropertyElement = sender as BasePropertyElement;
      if (!(sender is BasePropertyElement))
      {
        throw new ArgumentException("BackgroundColorOnValueChanged(object sender is Null");
      }

      if (!(myBasePropertyElement.Value is Color))
      {
        throw new ArgumentException("BackgroundColor is not Color");
      }

      // Read once, so every image rerendered below gets the same background.
      Color color = ((Color?)myBasePropertyElement.Value).Value;
      if (_color1 != null)
      {
        var img = this.ReRender("FirstStateColoredMultistate", ((Color?)_color1.Value).Value, color);
        this._resources.RenderedImages.Images.Remove(this._resources.RenderedImages.GetImage(ImageId));
        ImageId = img.Id;
        _imageID1.Value = img.Id;
      }
      if (_color2 != null)
      {
        var img = this.ReRender("SecondStateColoredMultistate", ((Color?)_color2.Value).Value, color);
        this._resources.RenderedImages.Images.Remove(this._resources.RenderedImages.GetImage((Guid)_imageID2.Value));
        _imageID2.Value = img.Id;
      }
      if (_color3 != null)
      {
        var img = this.ReRender("ThirdStateColoredMultistate", ((Color?)_color3.Value).Value, color);
        this._resources.RenderedImages.Images.Remove(this._resources.RenderedImages.GetImage((Guid)_imageID3.Value));
        _imageID3.Value = img.Id;
      }
      if (_color4 != null)
      {
        var img = this.ReRender("FourthStateColoredMultistate", ((Color?)_color4.Value).Value, color);
        this._resources.RenderedImages.Images.Remove(this._resources.RenderedImages.GetImage((Guid)_imageID4.Value));
        _imageID4.Value = img.Id;
        RaisePropertyChanged("FourthStateColor");
      }
      // Notifications are raised only after all present images have been swapped.
      RaisePropertyChanged("Image");
      RaisePropertyChanged("ImageId");
      RaisePropertyChanged("ImageID");
      RaisePropertyChanged("FirstStateColor");
      RaisePropertyChanged("SecondStateColor");
      RaisePropertyChanged("ThirdStateColor");
    }
    /// <summary>
    /// Raised on the timer thread after the debounce and passed on to the context that created this
    /// instance; it rerenders every state with the current background color, so _backColor must be
    /// set whenever any state color exists.
    /// </summary>
    private void SizeOnValueChanged(object sender, ElapsedEventArgs elapsedEventArgs)
    {
      // The posted call falls through this check because it runs with the captured context
      // current.
      if (_uiContext != null && System.Threading.SynchronizationContext.Current != _uiContext)
      {
        _uiContext.Post(_ => this.SizeOnValueChanged(sender, elapsedEventArgs), null);
        return;
      }
      // A null BackgroundColor value throws here, before any image is touched.
      var color = ((Color?)_backColor.Value).Value;
      if (_color1 != null)
      {
        var img = this.ReRender("FirstStateColoredMultistate", ((Color?)_color1.Value).Value, color);
        this._resources.RenderedImages.Images.Remove(this._resources.RenderedImages.GetImage(ImageId));
        ImageId = img.Id;
        _imageID1.Value = img.Id;
      }
      if (_color2 != null)
      {
        var img = this.ReRender("SecondStateColoredMultistate", ((Color?)_color2.Value).Value, color);
        this._resources.RenderedImages.Images.Remove(
          this._resources.RenderedImages.GetImage((Guid)_imageID2.Value));
        _imageID2.Value = img.Id;
      }
      if (_color3 != null)
      {
        var img = this.ReRender("ThirdStateColoredMultistate", ((Color?)_color3.Value).Value, color);
        this._resources.RenderedImages.Images.Remove(
          this._resources.RenderedImages.GetImage((Guid)_imageID3.Value));
        _imageID3.Value = img.Id;
      }
      if (_color4 != null)
      {
        var img = this.ReRender("FourthStateColoredMultistate", ((Color?)_color4.Value).Value, color);
        this._resources.RenderedImages.Images.Remove(
          this._resources.RenderedImages.GetImage((Guid)_imageID4.Value));
        _imageID4.Value = img.Id;
        RaisePropertyChanged("FourthStateColor");
      }
      // Stops the timer after the pass, so the next size change starts a fresh 1.5 s count.
      _timer.Stop();
    }

    /// <summary>
    /// Renders one state image from a clone of the decorated control and adds it to the shared
    /// repository under name. The caller removes the image it replaces.
    /// </summary>
    private ImageInfo ReRender(string name, Color? mainColor, Color? backgroundColor)
    {
      var modelClone = (VisualElementModel)this._cloneable.Clone();
      // Every state is drawn through the clone's first-state color slot, and only the name passed
      // in tells the images apart. The decorated control's own properties are not written here.
      modelClone.GetProperty("FirstStateColor").Value = mainColor;
      if (backgroundColor != null)
        modelClone.GetProperty("BackgroundColor").Value = backgroundColor;
      // mainColor must not be null, because .Value is read for the render call.
      var bitmap = LibraryElementBitmap.RenderControlView(modelClone, mainColor.Value);
      var copy = new Bitmap(bitmap);
      // The rendered bitmap is copied, then cloned over its full area as 32-bit ARGB, so the
      // stored image always has that pixel format.
      var clone = copy.Clone(new Rectangle(0, 0, bitmap.Width, bitmap.Height), PixelFormat.Format32bppArgb);
      // The description is the pixel size; a render 64 pixels wide and 32 high gives "64x32". The
      // image is shown with uniform stretch.
      var img = new ImageInfo(clone, name, string.Format("{0}x{1}", clone.Width, clone.Height), Stretch.Uniform);
      _resources.RenderedImages.Images.Add(img);
      return img;
    }
    /// <summary>
    /// Backed by the first state's image-ID property, with a non-Guid value reading as
    /// default(Guid). _imageID1 must exist for either accessor to work.
    /// </summary>
    public Guid ImageId
    {
      get { return (_imageID1.Value as Guid?) ?? default(Guid); }
      set { _imageID1.Value = value; }
    }

    /// <summary>
    /// These three members serve IImageCollectionInfo, pointing image selection at the same
    /// repository the rerenders fill.
    /// </summary>
    public IDisplayDescriptor DisplayDescriptor => _resources.RenderedImages.GetDisplayDescriptor();

    public ImagesRepository ImageCollection => this._resources.RenderedImages;

    public string ImageCollectionTitle => Resources.ElementImageSelectionTitle;

    /// <summary>
    /// Only stores the value and raises no notification; the color handlers raise "Image" after
    /// swapping images.
    /// </summary>
    public ImageInfo Image
    {
      get { return _image; }
      set
      {
        _image = value;
        
      }
    }

    /// <summary>
    /// Whatever the attribute filter, returns the collection built in the constructor.
    /// </summary>
    public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
    {
      _customTypeDescriptor.GetProperties(attributes);
      return _thisPropertyDescriptorCollection;
    }

    public override PropertyDescriptorCollection GetProperties()
    {
      return _thisPropertyDescriptorCollection;
    }
  }
}
