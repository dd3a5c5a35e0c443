using System;
using System.Xml.Serialization;


namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Описывает событие выдаваемое кнопкой.
    /// </summary>
    [Serializable]
    public sealed class ButtonEvent
    {
        private int _id;

        /// <summary>
        /// Идентификатор события выдаваемый кнопкой.
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Имя события выдаваемое кнопкой (для дизайнера).
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Default string representation of <see cref="ButtonEvent"/>. 
        /// </summary>
        /// <returns><see cref="Name"/>.</returns>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Compares <see cref="ButtonEvent"/> instances.
        /// </summary>
        /// <param name="obj">Instance to compare with.</param>
        /// <returns><c>true</c> if objects are equal, otherwise <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            var btnEvent = obj as ButtonEvent;
            if (ReferenceEquals(null, btnEvent))
            {
                return false;
            }

            // Only Id counts for equality, so two events with different names but the same Id are
            // equal.
            return btnEvent._id == _id;
        }

        /// <summary>
        /// Returns id of event.
        /// </summary>
        /// <returns><see cref="Id"/>.</returns>
        public override int GetHashCode()
        {
            // Hash and equality both use only Id, so they stay consistent.
            return Id.GetHashCode();
        }
    }
}
