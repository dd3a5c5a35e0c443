/*
 * Models a library element that sits in a slot. Beyond the base element data, it requires a type
 * group, stores its slot id in the "SlotId" property entry, and exposes a user name that falls
 * back to the title. Clone rebuilds the model from the existing property collection rather than
 * from property factories.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Factories;
using Jalmenex.LibraryGraphDisplay.Models.Properties;

namespace Jalmenex.LibraryGraphDisplay.Models
{
    [Serializable]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix",
        Justification = "This is a LibraryGraph model")]
    public class SlotControlModel : ElementModel
    {
        #region Fields

        private const string _propertyId = "SlotId";

        #endregion Fields

        #region Constructors

        public SlotControlModel(string type, string title, string group, string description, string typeGroup,
            IEnumerable<PropertyElementFactory> properties)
            : base(type, title, group, description, properties)
        {
            // A null, empty or whitespace-only type group is rejected before the property is set.
            if (string.IsNullOrWhiteSpace(typeGroup)) throw new ArgumentNullException(nameof(typeGroup));

            TypeGroup = typeGroup;
        }

        /// <summary>
        /// Only Clone calls this constructor, so a copy can be built from an existing property
        /// collection.
        /// </summary>
        private SlotControlModel(string type, string title, string group, string description, string typeGroup,
            PropertyCollection propList)
            : base(type, title, group, description, propList)
        {
            if (string.IsNullOrWhiteSpace(typeGroup)) throw new ArgumentNullException(nameof(typeGroup));

            TypeGroup = typeGroup;
        }

        #endregion Constructors

        #region Properties

        public string TypeGroup { get; }

        public int SlotId
        {
            // Convert.ToInt32 lets a stored value of another numeric type, or a numeric string
            // such as "7", read back as the integer 7.
            get { return Convert.ToInt32(GetProperty(_propertyId).Value); }

            set { GetProperty(_propertyId).Value = value; }
        }

        public string UserName
        {
            // When the element has no user-name property, the title is returned instead.
            get { return GetProperty(UserNameProperty)?.Value.ToString() ?? Title; }

            set
            {
                var property = GetProperty(UserNameProperty);
                // Without a user-name property the assignment is ignored and no change
                // notification is raised.
                if (property != null)
                {
                    property.Value = value;
                    OnPropertyChanged(UserNameProperty);
                }
            }
        }

        #endregion Properties

        #region Public methods

        public override object Clone()
        {
            return new SlotControlModel(_type, Title, GroupName, LibraryElementDescription, TypeGroup, _propList);
        }

        #endregion Public methods
    }
}
