/*
 * Holds descriptive metadata for one entry of an online library as plain settable properties. The
 * class is abstract, so concrete entity types derive from it. Five of the seven text getters
 * return an empty string when their value is unset, while Hash and Name return the stored value as
 * is, including null. No property checks or depends on another, so they can be assigned in any
 * order.
 */
namespace Jalmenex.General.OnlineDescriptions {
    using System;

    /// <summary>
    /// Runtime serialization captures the private fields rather than the properties, so a string
    /// that was never set stays null when serialized, even where its getter reports an empty
    /// string.
    /// </summary>
    [Serializable]
    public abstract class OnlineLibraryEntityBase {
        private string name;
        private string groupName;
        private string author;
        private string description;
        private string fileDescription;
        private string hash;
        private string fileName;
        private Guid uniqueId;

        public Guid UniqueId {
            get {
                return this.uniqueId;
            }
            set {
                this.uniqueId = value;
            }
        }
        public string FileName {
            get {
                return this.fileName ?? string.Empty;
            }
            set {
                this.fileName = value;
            }
        }
        /// <summary>
        /// Unlike FileName and Description, this getter does not replace null, so callers must
        /// handle an unset hash.
        /// </summary>
        public string Hash {
            get {
                return this.hash;
            }
            set {
                this.hash = value;
            }
        }
        public string Description {
            get {
                return this.description ?? string.Empty;
            }
            set {
                this.description = value;
            }
        }
        public string FileDescription {
            get {
                return this.fileDescription ?? string.Empty;
            }
            set {
                this.fileDescription = value;
            }
        }
        public string Author {
            get {
                return this.author ?? string.Empty;
            }
            set {
                this.author = value;
            }
        }
        public string GroupName {
            get {
                return this.groupName ?? string.Empty;
            }
            set {
                this.groupName = value;
            }
        }
        /// <summary>
        /// Like Hash, this getter can return null, so comparing or formatting it needs a null
        /// check.
        /// </summary>
        public string Name {
            get {
                return this.name;
            }
            set {
                this.name = value;
            }
        }

        /// <summary>
        /// Because the constructor is protected, only derived types can create instances, and every
        /// field starts at its default value.
        /// </summary>
        protected OnlineLibraryEntityBase() { }
    }
}
