/*
 * Property-grid view model for a button element that exposes the element's OnClick property as a
 * Guid named ScreenID, edited with a screen-selection editor and shown as text through a
 * converter. The constructor reads the element property, caches its Guid, subscribes to its
 * changes and adds a descriptor built from the ScreenID attributes to the collection that both
 * GetProperties overloads return. Edits flow from the ScreenID setter into the element property.
 * Changes on the element property flow back through ScreenIdOnValueChanged into the cache and a
 * PropertyChanged notification. The owner's screens are handed out as screen documents to choose
 * from.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using GalaSoft.MvvmLight;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors;
using Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors.ScreenSelection;
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.LibraryGraphDisplay.Models.Descriptions;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelayGeneral.Interfaces;
using Properties = Jalmenex.LibraryGraphDisplay.Models.Properties;

namespace Jalmenex.LibraryGraphDisplay.ViewModels.PropertyGrid
{
    public class ButtonViewModelForPropGrid : ViewModelForPropertyGrid, IScreenDocumentOwner, IScreenInfo
    {
        private const string _onClickProperty = "OnClick";

        private const string _screenIdProperty = "ScreenID";

        private readonly ICustomTypeDescriptor _customTypeDescriptor;

        private readonly INotifyPropertyChanged _notifyPropertyChanged;

        private readonly ICloneable _cloneable;

        private BasePropertyElement _screenID;

        /// <summary>
        /// OnClick is kept out of the base listing because its value is shown instead through the
        /// ScreenID descriptor added in the constructor.
        /// </summary>
        private static readonly IEnumerable<string> _hiddenProperties = new[] { _onClickProperty };

        private PropertyDescriptorCollection _propertyDescriptorCollection;

        private IVisualizationRoot _screenOwner;

        [NonSerialized]
        private readonly CommonResources _resources;

        /// <summary>
        /// Cached Guid of the chosen screen, kept in step with the OnClick element property by the
        /// ScreenID setter and by ScreenIdOnValueChanged.
        /// </summary>
        private Guid _screenId;

        public ButtonViewModelForPropGrid(IControlElement decoratedControl, CommonResources commonResources, IVisualizationRoot screenOwner,
            ISelectVariableDescriptor selectVariableDescriptor, IVisualizationEditorHost host)
            : base(decoratedControl, commonResources, selectVariableDescriptor, host, _hiddenProperties)
        {
            // A null screen owner or resources object throws here, before any property wiring
            // takes place.
            _screenOwner = screenOwner ?? throw new ArgumentNullException(nameof(screenOwner)); 
            _resources = commonResources ?? throw new ArgumentNullException(nameof(commonResources)); 
            _customTypeDescriptor = decoratedControl as ICustomTypeDescriptor;
            _notifyPropertyChanged = this;
            _cloneable = decoratedControl as System.ICloneable;
            _screenID = (dy as VisualElementModel).GetProperty(_onClickProperty);
            // The unboxing cast requires the stored value to be a Guid; any other value, including
            // null, throws at this point.
            _screenId = (Guid)_screenID.Value;

            {
                Type myType = GetType();
                PropertyInfo myPropertyInfo = myType.GetProperty(_screenIdProperty);
                // Reads the attributes declared on ScreenID (browsable, editor, converter, display
                // name, category), inherited ones included, so the added descriptor carries the
                // same editor and text conversion as the property itself.
                object[] attributes = myPropertyInfo.GetCustomAttributes(true);
                Attribute[] fixedArray = new Attribute[attributes.Length];
                for (int i = 0; i < attributes.Length; i++)
                {
                    fixedArray[i] = (Attribute)attributes[i];
                }

                // Subscribing lets changes made directly on the element property update the cache
                // and notify the grid.
                _screenID.ValueChanged += ScreenIdOnValueChanged;

                _propertyDescriptorCollection = _thisPropertyDescriptorCollection;
                _propertyDescriptorCollection.Add(
                    new ElementPropertyDescriptor(_screenID, myPropertyInfo, _screenID.Value, fixedArray));
            }

            // Going through the setter writes the cached Guid back into the element property and
            // raises PropertyChanged for ScreenID.
            ScreenID = _screenId;
        }

        private void ScreenIdOnValueChanged(object sender, PropertyValueEventArgs myPropertyValueEventArgs)
        {
            var elementProperty = sender as BasePropertyElement;

            if(elementProperty != null)
            {
                // A value that is not a Guid, such as null, resets the cache to Guid.Empty rather
                // than throwing. When the sender is not a BasePropertyElement, the cache keeps its
                // old value, but the notification below is still raised.
                _screenId = elementProperty.Value is Guid ? (Guid) elementProperty.Value : new Guid();
            }

            base.RaisePropertyChanged(_screenIdProperty);
        }

        public IDisplayDescriptor DisplayDescriptor
        {
            get { return _resources.ElementImages.GetDisplayDescriptor(); }
        }

        [Browsable(true)]
        [Editor(typeof(ScreenSelectionEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ScreenGuidToStringConverter))]
        [LocalizableDisplayName("PgOnClick")]
        [LocalizableCategory("PgGroupParameters")]
        public System.Guid ScreenID
        {
            get { return _screenId; }
            set
            {
                // The order is: cache first, then the element property, then the notification, so
                // any listener reading ScreenID during the notification sees the new Guid.
                _screenId = value;
                _screenID.Value = _screenId;
                RaisePropertyChanged(_screenIdProperty);
            }
        }

        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            _customTypeDescriptor.GetProperties(attributes);
            // Returns the collection prepared in the constructor, which includes the ScreenID
            // descriptor.
            return _propertyDescriptorCollection;
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            return _propertyDescriptorCollection;
        }

        #region Implementation of IScreenDocumentOwner

        public IEnumerable<IScreenDocument> GetVisualEditorModels()
        {
            // Cast is lazy, so each screen is converted only when the result is enumerated. A
            // screen that does not implement IScreenDocument throws InvalidCastException at that
            // point.
            return _screenOwner.Screens.Cast<IScreenDocument>();
        }

        #endregion
    }

}
