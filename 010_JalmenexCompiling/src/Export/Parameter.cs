/*
 * Serializable description of one exported parameter. It holds a display name, a type name, range
 * and description as strings, a default and a current value, group and category names, optional
 * name-to-number value pairs, a property name, and used and hidden flags. Every member is a plain
 * field behind a property, and none of the setters validate input or raise notifications.
 */
namespace Jalmenex.Compiling.Export
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public sealed class Parameter
    {
        private string name;
        private string type;
        private string minValue;
        private string maxValue;
        private object defaultValue;
        private string description;
        private string group;
        private Guid uniqueId;
        private bool isUsed;
        private KeyValuePair<string, int>[] values;
        private string category;
        private object value;
        private string nameProperty;
        private bool isHiding;

        public Parameter()
        {
        }

        /// <summary>
        /// Only this constructor assigns UniqueId, with a new Guid. The other two leave it at its
        /// default, and UniqueId has no setter.
        /// </summary>
        public Parameter(string name, string description)
        {
            this.name = name;
            this.description = description;
            this.uniqueId = Guid.NewGuid();
        }

        /// <summary>
        /// Sets only the property name and the hidden flag; name, description and id stay unset.
        /// </summary>
        public Parameter(string nameProperty, bool isHiding)
        {
            this.nameProperty = nameProperty;
            this.IsHiding = isHiding;
        }

        /// <summary>
        /// Stores the array reference as given, so later changes to the caller's array show through
        /// Values.
        /// </summary>
        public void SetValues(KeyValuePair<string, int>[] values)
        {
            this.values = values;
        }

        public bool IsHiding
        {
            get => 
                this.isHiding;
            set => 
                this.isHiding = value;
        }

        public Guid UniqueId =>
            this.uniqueId;

        public string NameProperty
        {
            get => 
                this.nameProperty;
            set => 
                this.nameProperty = value;
        }

        public object Value
        {
            get => 
                this.value;
            set => 
                this.value = value;
        }

        public string Category
        {
            get => 
                this.category;
            set => 
                this.category = value;
        }

        public KeyValuePair<string, int>[] Values =>
            this.values;

        public bool IsUsed
        {
            get => 
                this.isUsed;
            set => 
                this.isUsed = value;
        }

        public string Group
        {
            get => 
                this.group;
            set => 
                this.group = value;
        }

        public string Name
        {
            get => 
                this.name;
            // The comparison uses the current culture, so a value that is culturally equal to the
            // stored name but differs in its exact characters is not assigned, and the old string
            // stays. MinValue, MaxValue and Description behave the same way.
            set
            {
                if (!string.Equals(this.name, value, StringComparison.CurrentCulture))
                {
                    this.name = value;
                }
            }
        }

        public string Type
        {
            get => 
                this.type;
            set
            {
                // String inequality here is ordinal, unlike the culture-aware checks of the
                // neighbouring string properties.
                if (this.type != value)
                {
                    this.type = value;
                }
            }
        }

        public string MinValue
        {
            get => 
                this.minValue;
            set
            {
                if (!string.Equals(this.minValue, value, StringComparison.CurrentCulture))
                {
                    this.minValue = value;
                }
            }
        }

        public string MaxValue
        {
            get => 
                this.maxValue;
            set
            {
                if (!string.Equals(this.maxValue, value, StringComparison.CurrentCulture))
                {
                    this.maxValue = value;
                }
            }
        }

        public object DefaultValue
        {
            get => 
                this.defaultValue;
            set
            {
                // Object inequality compares references, so a newly boxed value equal to the
                // stored one still replaces it.
                if (this.defaultValue != value)
                {
                    this.defaultValue = value;
                }
            }
        }

        public string Description
        {
            get => 
                this.description;
            set
            {
                if (!string.Equals(this.description, value, StringComparison.CurrentCulture))
                {
                    this.description = value;
                }
            }
        }
    }
}
