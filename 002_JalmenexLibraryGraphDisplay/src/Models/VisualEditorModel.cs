/*
 * Editing model for one display screen. It holds the placed VisualElementModel controls, a
 * parallel list of property-grid wrappers built for them, the screen background and the current
 * selection. AddVisualControl and DeleteVisualControl keep the two lists in step and raise
 * Modified. SelectedElement maps the stored selection to its wrapper when one exists. Width and
 * height are read from the display descriptor at construction and held in readonly fields. Clone
 * builds a new screen with a fresh id, cloned controls and a cloned background. GetScreenShot
 * renders the screen through VisualEditorViewModel on a separate STA thread and returns a GDI+
 * Bitmap.
 */
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Factories;
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.Models.Properties;
using Jalmenex.LibraryGraphDisplay.Models.Tree;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelayGeneral.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Jalmenex.GraphicInterfaces;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using System.Drawing;
using System.IO;
using Jalmenex.LibraryGraphDisplay.ViewModels.PropertyGrid;
using Jalmenex.LibraryGraphDisplay.Enums;
using Jalmenex.LibraryGraphDisplay.ViewModels;
using WpfMouseEventArgs = System.Windows.Input.MouseEventArgs;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.Models
{
    public class VisualEditorModel : IScreenModel, IScreenDocument, ICloneable, IReferenceToResourceStore
    {

        public event EventHandler Modified;
        private Guid _uniqueId;
        private bool _isModified = false;
        private string _title;
        private ISelectableElement _selectedElement;
        private uint _lastModeNumber = 1;
        /// <summary>
        /// Static, so one VisualStyle is shared by every screen model in the process.
        /// </summary>
        private static VisualStyle _style;

        private readonly ScreenBackground _screenBackground;
        private CommonResources _resources;
        /// <summary>
        /// Static and shared by all instances. The first screen constructed while it is Guid.Empty
        /// claims it.
        /// </summary>
        private static Guid _startScreenGuid;
        private readonly List<VisualElementModel> _controls = new List<VisualElementModel>();
        /// <summary>
        /// Parallel to _controls, holding one property-grid wrapper per control from
        /// ViewModelForPropGridFactory. It is not readonly, and the SelectedElement getter rebuilds
        /// it when it is null.
        /// </summary>
        private List<IControlElement> _decoratedControls = new List<IControlElement>();
        private ILibraryComponentProvider _libraryComponentsProvider;
        private ISelectVariableDescriptor _selectVariableDescriptor;
        private IDisplayDescriptor _descriptor;
        /// <summary>
        /// Fixed at construction from the descriptor. InitDisplayDescriptor does not update them.
        /// </summary>
        private readonly int _width, _height;

        public VisualEditorModel(string title, IDisplayDescriptor descriptor, CommonResources resources, ILibraryComponentProvider libraryComponentsProvider, ISelectVariableDescriptor selectVariableDescriptor)

        {
            _descriptor = descriptor;
            _libraryComponentsProvider = libraryComponentsProvider;
            _selectVariableDescriptor = selectVariableDescriptor;

            _uniqueId = Guid.NewGuid();
            // Only the first screen created while the static start id is empty becomes the start
            // screen. Later screens leave it alone, and the cloning constructor never touches it.
            if (_startScreenGuid == Guid.Empty)
            {
                _startScreenGuid = _uniqueId;
            }
            _title = title;
            _width = descriptor.Width;
            _height = descriptor.Height;
            _resources = resources;
            // A new screen starts with its background as the selection.
            _screenBackground = new ScreenBackground(resources.BackgroundImages, _title);
            SelectedElement = _screenBackground;
        }

        /// <summary>
        /// Cloning constructor: gives the copy its own UniqueId, deep-clones each control and the
        /// background, and builds a fresh wrapper for each cloned control so the two lists stay
        /// aligned.
        /// </summary>
        private VisualEditorModel(VisualEditorModel model, string title, IDisplayDescriptor descriptor, CommonResources resources, ILibraryComponentProvider libraryComponentsProvider, ISelectVariableDescriptor selectVariableDescriptor)
        {
            _descriptor = descriptor;
            _libraryComponentsProvider = libraryComponentsProvider;
            _selectVariableDescriptor = selectVariableDescriptor;

            _uniqueId = Guid.NewGuid();
            _title = title;
            _width = descriptor.Width;
            _height = descriptor.Height;
            _resources = resources;
            foreach (var c in model._controls)
            {
                var clone = (VisualElementModel)c.Clone();
                _controls.Add(clone);
                _decoratedControls.Add((IControlElement)ViewModelForPropGridFactory.CreateViewModel(clone, _resources, _selectVariableDescriptor, null));
            }
            _screenBackground = (ScreenBackground)model.Background.Clone();
            SelectedElement = _screenBackground;
        }

        public static VisualStyle Style
        {
            get => _style;
            set => _style = value;
        }

        public Guid UniqueId
        {
            get => _uniqueId;
            private set => _uniqueId = value;
        }

        public bool IsModified
        {
            get => _isModified;
            set => _isModified = value;
        }

        public string Title
        {
            get => _title;
            set => _title = value;
        }

        public int Width => _width;
        public int Height => _height;

        public ISelectableElement SelectedElement
        {
            get
            {
                // Rebuilds the list lazily when it is null, creating one wrapper per control in
                // _controls order.
                if (_decoratedControls == null)
                {
                    _decoratedControls = new List<IControlElement>();
                    foreach (var c in _controls)
                    {
                        _decoratedControls.Add((IControlElement)ViewModelForPropGridFactory.CreateViewModel(c, _resources, _selectVariableDescriptor, null));
                    }
                }
                // Looks for the wrapper whose decorated element is the stored selection. A
                // selected control comes back as its ViewModelForPropertyGrid wrapper. The
                // background has no wrapper, so it is returned as stored.
                foreach (var c in _decoratedControls)
                {
                    if (c is ViewModelForPropertyGrid viewModelForPropertyGrid && viewModelForPropertyGrid.GetDecoratedElement() == _selectedElement)
                    {
                        return c;
                    }
                }
                return _selectedElement;
            }
            // Stores the raw element; the wrapper lookup happens on read.
            set => _selectedElement = value;
        }

        public ScreenBackground Background => _screenBackground;

        public string GetTooltipDocument() => Resources.TooltipDocument;
        public IHistoryService GetHistoryService() => null;


        public byte[] Serialize() => throw new NotSupportedException();

        /// <summary>
        /// Exposes the raw models, not the property-grid wrappers.
        /// </summary>
        public IEnumerable<IControlElement> GetControlElements() => _controls;


        /// <summary>
        /// Always returns a new empty list; this model keeps no transitions.
        /// </summary>
        public IEnumerable<IScreenTransition> GetTransitions() => new List<IScreenTransition>();

        /// <summary>
        /// Builds the screen-level property list. Background colour, width and height are always
        /// included; the background image id is added only when an image is set.
        /// </summary>
        public IEnumerable<IElementProperty> GetProperties()
        {
            var propList = new List<BasePropertyElement>();
            var pBgColor = new PropertyColor("BackgroundColor", VariableType.FloatingPoint);
            var pWidth= new PropertyConstantValue("Width", VariableType.MachineWord);
            var pHeight = new PropertyConstantValue("Height", VariableType.MachineWord);
            
            pBgColor.Value = _screenBackground.BackgroundColor;
            // In an unchecked context the cast keeps the low 16 bits, so a height of 480 stays 480
            // but 70000 would become 4464.
            pWidth.Value = (ushort) Width;
            pHeight.Value = (ushort) Height;

            propList.Add(pBgColor);
            propList.Add(pWidth);
            propList.Add(pHeight);
            
            if (_screenBackground.Image != null)
            {
                var pImg=new PropertyImage("BackgroundImage", VariableType.FloatingPoint);
                pImg.Value = _screenBackground.Image.Id;
                propList.Add(pImg);
            }
            

            return propList;
        }

        /// <summary>
        /// Adds the model and appends its wrapper, then notifies the element through
        /// OnInsertedToDocument. Finally it flags the screen as modified and raises Modified.
        /// </summary>
        public void AddVisualControl(VisualElementModel visualElementModel)
        {
            _controls.Add(visualElementModel);
            _decoratedControls.Add((IControlElement)ViewModelForPropGridFactory.CreateViewModel(visualElementModel, _resources, _selectVariableDescriptor, null));
            visualElementModel.OnInsertedToDocument();
            IsModified = true;
            OnIsModifiedChanged();
        }

        /// <summary>
        /// Removes the control together with its wrapper. Image boxes are matched by the element
        /// their wrapper decorates. Other controls are matched by UniqueId, and
        /// First throws when none matches.
        /// </summary>
        public void DeleteVisualControl(VisualElementModel visualElementModel, IVisualizationEditorHost editorHost)
        {
            // Removing a model that is not in _controls changes nothing, and the wrapper removal
            // below still runs.
            _controls.Remove(visualElementModel);

            // Type is compared as an exact, case-sensitive string with the full type name.
            if (visualElementModel.Type == "Jalmenex.LibraryGraphDisplay.Models.ImageBoxModel")
            {
                foreach (var item in _decoratedControls)
                {
                    if (item is ImageBoxViewModelForPropGrid imageBox && imageBox.GetDecoratedElement() == visualElementModel)
                    {
                        _decoratedControls.Remove(item);
                        // The break is required, because removing from the list while enumerating
                        // it would throw on the next iteration.
                        break;
                    }
                }
            }
            else
            {
                _decoratedControls.Remove(_decoratedControls.First(x => x.UniqueId == visualElementModel.UniqueId));
            }      

            // Drops the selection when it pointed at the deleted control, so the SelectedElement
            // getter then returns null.
            if (_selectedElement == visualElementModel)
            {
                _selectedElement = null;
            }   

            IsModified = true;
            OnIsModifiedChanged();  
        }

        private void OnIsModifiedChanged()
        {
            Modified?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Runs the rendering on a new STA thread, since WPF visuals must be created on an STA
        /// thread. The task completes with the bitmap or faults with whatever DrawScreenshot threw.
        /// </summary>
        public Task<Bitmap> GetScreenShot()
        {
            var tcs = new TaskCompletionSource<Bitmap>();
            var thread = new Thread(() =>
            {
                try
                {
                    tcs.SetResult(DrawScreenshot());
                }
                catch (Exception ex)
                {
                    tcs.SetException(ex);
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            // A background thread does not keep the process alive.
            thread.IsBackground = true;
            thread.Start();
            return tcs.Task;
        }

        private Bitmap DrawScreenshot()
        {
            // A view model built on this screen, with null collaborators, supplies the WPF view
            // and its pixel size.
            var visualEditor = new VisualEditorViewModel(this, null, null, null);

            ContentControl contentControl = visualEditor.View;
            contentControl.DataContext = visualEditor;
            contentControl.BeginInit();
            // Measure followed by Arrange to the desired size lays the control out; a control that
            // has not been laid out has no size to render.
            contentControl.Measure(new System.Windows.Size((int)visualEditor.Width, (int)visualEditor.Height));
            contentControl.Arrange(new Rect(contentControl.DesiredSize));

            // The render target is sized to the screen at 96 DPI, so one WPF unit maps to one
            // pixel, using premultiplied 32-bit BGRA.
            var bitmap = new System.Windows.Media.Imaging.RenderTargetBitmap((int)visualEditor.Width, (int)visualEditor.Height, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);

            // Hosting the control as the root visual of an HwndSource gives it a presentation
            // source while EndInit and Render run. The source is disposed right after.
            HwndSource hwndSource = new HwndSource(new HwndSourceParameters()) { RootVisual = contentControl };
            try
            {
                contentControl.EndInit();
                bitmap.Render(contentControl);
            }
            finally
            {
                (hwndSource as IDisposable)?.Dispose();
            }


            // The MemoryStream is left open, because a System.Drawing.Bitmap built from a stream
            // needs that stream for its whole lifetime.
            var stream = new MemoryStream();
            var encoder = new System.Windows.Media.Imaging.PngBitmapEncoder();
            encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(bitmap));
            // The PNG round trip converts the WPF bitmap into a GDI+ Bitmap.
            encoder.Save(stream);

            return new Bitmap(stream);
        }


        public IDisplayDescriptor DisplayDescriptor => _descriptor;
        /// <summary>
        /// The setter discards its value; InitResources is the way to replace the store.
        /// </summary>
        public CommonResources ResorcesStore
        {
            get => _resources;
            set { }
        }
        public ILibraryComponentProvider LibraryComponentsProvider
        {
            get => _libraryComponentsProvider;
            set => _libraryComponentsProvider = value;
        }
        public ISelectVariableDescriptor SelectVariableDescriptor
        {
            get => _selectVariableDescriptor;
            set => _selectVariableDescriptor = value;
        }

        public void InitResources(CommonResources resources)
        {
            _resources = resources;
        }

        /// <summary>
        /// Replaces only the descriptor; Width and Height keep the values read at construction.
        /// </summary>
        public void InitDisplayDescriptor(IDisplayDescriptor descriptor)
        {
            _descriptor = descriptor;
        }

        /// <summary>
        /// Post-increment returns the current value and then advances it, so successive calls yield
        /// 1, 2, 3 from the initial value of 1.
        /// </summary>
        private uint GetNextModeNumber() => _lastModeNumber++;

        /// <summary>
        /// Static accessor for the start screen id shared by all instances. Setting it to
        /// Guid.Empty lets the next constructed screen claim it.
        /// </summary>
        public static Guid StartScreenGuid
        {
            get => _startScreenGuid;
            set => _startScreenGuid = value;
        }

        public IEnumerable<IControlElement> ControlElements => _controls;


        /// <summary>
        /// The copy keeps the title, descriptor, resources, provider and selector references but
        /// gets a new UniqueId.
        /// </summary>
        public object Clone() => 
            new VisualEditorModel(this, _title, _descriptor, _resources, _libraryComponentsProvider, _selectVariableDescriptor);

        /// <summary>
        /// Appends each VisualElementModel through AddVisualControl, so each one raises Modified.
        /// Other IControlElement types are skipped, and existing controls are kept.
        /// </summary>
        public void ReplaceControls(IEnumerable<IControlElement> controls) => controls.OfType<VisualElementModel>().ToList().ForEach(AddVisualControl);
    }


}
