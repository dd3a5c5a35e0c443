using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Factories;

namespace Jalmenex.LibraryGraphDisplay.Editors.Slot
{
    /// <summary>
    /// A control of a slot display: it stands in the slot that SlotId names and belongs to a type
    /// group (the current form of Models/SlotControlModel).
    /// </summary>
    [Serializable]
    public class SlotControlModel : ControlModel
    {
        private const string _propertyId = "SlotId";

        public SlotControlModel(string type, string title, string typeGroup, IEnumerable<PropertyElementFactory> properties)
            : base(type, title, properties)
        {
            if (string.IsNullOrWhiteSpace(typeGroup)) throw new ArgumentNullException(nameof(typeGroup));

            TypeGroup = typeGroup;
        }

        private SlotControlModel(string type, string title, string typeGroup, PropertyCollection propList)
            : base(type, title, propList)
        {
            TypeGroup = typeGroup;
        }

        public string TypeGroup { get; }

        public int SlotId
        {
            get => Convert.ToInt32(GetProperty(_propertyId).Value);
            set => GetProperty(_propertyId).Value = value;
        }

        public override object Clone() =>
            new SlotControlModel(_type, _title, TypeGroup, new PropertyCollection(_propList.Select(property => (BasePropertyElement)property.Clone())));
    }
}
