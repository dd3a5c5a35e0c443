/*
 * Presents a button control in a property grid, with the OnClick property replaced by a ScreenID
 * property that holds a target screen Guid. The constructor reads the control's OnClick element,
 * caches its Guid in _screenId, subscribes to its ValueChanged event and adds a descriptor
 * carrying ScreenID's attributes to the collection that both GetProperties overloads return.
 * Writes to ScreenID go back to the element, and element changes refresh the cache and raise a
 * change notification, so the two stay in step. VisualEditorModels exposes the owner's screens as
 * IGraphicScreen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Descriptors;
using GalaSoft.MvvmLight;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.BaseDescriptors;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.ScreenSelection;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels
{
    public class ButtonViewModelForPropGrid : ViewModelForPropertyGrid
    {
        #region Fields
        private const string _onClickProperty = "OnClick";
        private const string _screenIdProperty = "ScreenID";

        /// <summary>
        /// OnClick goes to the base as a hidden property because ScreenID stands in for it.
        /// </summary>
        private static readonly IEnumerable<string> _hiddenProperties = new[] { _onClickProperty };

        private readonly ICustomTypeDescriptor _customTypeDescriptor;
        private readonly INotifyPropertyChanged _notifyPropertyChanged;
        private readonly ICloneable _cloneable;
        private BasePropertyElement _screenID;
        private PropertyDescriptorCollection _propertyDescriptorCollection;
        private IVisualizationRoot _screenOwner;

        [NonSerialized]
        private readonly CommonResources _resources;

        private Guid _screenId;
        #endregion

        #region Constructors
        public ButtonViewModelForPropGrid(IControl decoratedControl,
            CommonResources commonResources, IVisualizationRoot screenOwner, IHostProject host)
            : base(decoratedControl, commonResources, host, _hiddenProperties)
        {
            _screenOwner = screenOwner ?? throw new ArgumentNullException(nameof(screenOwner));
            _resources = commonResources ?? throw new ArgumentNullException(nameof(commonResources));
            _customTypeDescriptor = decoratedControl as ICustomTypeDescriptor;
            _notifyPropertyChanged = this;
            _cloneable = decoratedControl as ICloneable;
            // The as-cast gives null when the control is not a VisualElementModel, and GetProperty
            // then throws NullReferenceException.
            _screenID = (_decoratedControl as VisualElementModel).GetProperty(_onClickProperty);
            // Unboxing throws if the stored value is not a Guid; ScreenIdOnValueChanged instead
            // falls back to an empty Guid.
            _screenId = (Guid)_screenID.Value;
            var thisType = GetType();
            // This is the base's collection object itself, so the Add below also affects what the
            // base holds.
            _propertyDescriptorCollection = _thisPropertyDescriptorCollection;
            _screenID.ValueChanged += ScreenIdOnValueChanged;
            // Reflection copies ScreenID's Editor, TypeConverter, display name and category
            // attributes onto the new descriptor, so the grid edits it with the screen selection
            // editor.
            var pi = thisType.GetProperty(_screenIdProperty);
            var objects = pi.GetCustomAttributes(true);
            var attrs = new Attribute[objects.Length];
            for (byte i = 0; i < objects.Length; i++)
            {
                attrs[i] = (Attribute) objects[i];
            }
            _propertyDescriptorCollection.Add(new ElementPropertyDescriptor(_screenID, pi, _screenID.Value, attrs));
            // Writes the cached Guid back through the setter, which also raises the first ScreenID
            // notification.
            ScreenID = _screenId;
        }

        private void ScreenIdOnValueChanged(object sender, PropertyValueEventArgs myPropertyValueEventArgs)
        {
            var screenId = sender as BasePropertyElement;
            if (screenId != null)
            {
                // Any non-Guid value, null included, resets the cache to Guid.Empty; a sender that
                // is not a BasePropertyElement leaves the cache as is, but the notification is
                // still raised.
                _screenId = screenId.Value is Guid
                    ? (Guid) screenId.Value
                    : new Guid();
            }

            RaisePropertyChanged(_screenIdProperty);
        }
        #endregion

        #region Properties
        public IDisplayDescriptor DisplayDescriptor => _resources.ElementImages.GetDisplayDescriptor();

        [Browsable(true)]
        [Editor(typeof(ScreenSelectionEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ScreenGuidToStringConverter))]
        [LocalizableDisplayName("PgOnClick")]
        [LocalizableCategory("PgGroupParameters")]
        public Guid ScreenID
        {
            get
            {
                return _screenId;
            }

            set
            {
                // If assigning the element raises ValueChanged, the handler re-reads the Guid and
                // raises the notification too.
                _screenId = value;
                _screenID.Value = _screenId;
                RaisePropertyChanged(_screenIdProperty);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The attributes filter does not narrow the result: the same constructor-built collection
        /// comes back for any attributes.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            _customTypeDescriptor.GetProperties(attributes);
            return _propertyDescriptorCollection;
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            return _propertyDescriptorCollection;
        }
        #endregion
        /// <summary>
        /// Cast is lazy, so a screen that is not an IGraphicScreen throws only when the sequence is
        /// enumerated.
        /// </summary>
        public IEnumerable<IGraphicScreen> VisualEditorModels => _screenOwner.Screens.Cast<IGraphicScreen>();
    }
}
