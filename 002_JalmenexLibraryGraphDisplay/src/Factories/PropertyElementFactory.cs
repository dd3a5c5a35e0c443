/*
 * Holds the settings for one property element as serializable fields, and Create turns them into a
 * live BasePropertyElement. Create loads the element type by name and builds it with the property
 * name and variable type. It then copies the display texts, chains any validators and converts the
 * default value from its string form. The fields must be filled before Create runs, and Create
 * only reads them.
 */
namespace Jalmenex.LibraryGraphDisplay.Factories
{
    using System;
    using System.Collections.Generic;

    using Jalmenex.LibraryGraphDisplay.Classes;
    using Jalmenex.LibraryGraphDisplay.Enums;
    using Jalmenex.LibraryGraphDisplay.Properties;
    using Jalmenex.GraphicInterfaces;

    [Serializable]
    public sealed class PropertyElementFactory
    {
        private string _name;
        private string _typeName;
        private string _defaultValue;
        private string _displayName;
        private string _description;
        private string _category;
        private bool _isReadOnly;
        private VariableType _typeProperty;
        private List<string> _validatorTypes;

        public List<string> ValidatorTypes
        {
            get
            {
                return _validatorTypes;
            }
            set
            {
                _validatorTypes = value;
            }
        }

        public VariableType TypeProperty
        {
            get
            {
                return _typeProperty;
            }
            set
            {
                _typeProperty = value;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return _isReadOnly;
            }
            set
            {
                _isReadOnly = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string Category
        {
            get { return _category; }
            set { _category = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        public string DefaultValue
        {
            get
            {
                return _defaultValue;
            }
            set
            {
                _defaultValue = value;
            }
        }

        public string TypeName
        {
            get
            {
                return _typeName;
            }
            set
            {
                _typeName = value;
            }
        }

        /// <summary>
        /// TypeName must resolve through Type.GetType, and that type needs a public constructor
        /// taking the name and the VariableType, or the load or the Activator call throws.
        /// </summary>
        internal BasePropertyElement Create()
        {
            Type type = Type.GetType(_typeName, true);
            if (type == null)
            {
                throw new NotSupportedException(string.Format(Resources.TypeNotSupportedWith1Argument, _typeName));
            }

            BasePropertyElement elem = (BasePropertyElement)Activator.CreateInstance(type, _name, _typeProperty);

            elem.Category = _category;
            elem.Description = _description;
            elem.DisplayName = _displayName;

            // Validators are built in list order, each getting the one built before it as its
            // constructor argument and the first getting null, and the last one built is the one
            // set. For [A, B], B is created with the A instance.
            if (_validatorTypes.Count > 0)
            {
                BasePropertyValidator currentValidator = null;
                foreach (string desiredValidatorType in _validatorTypes)
                {
                    Type validatorType = Type.GetType(desiredValidatorType);
                    if (validatorType == null)
                    {
                        throw new NotSupportedException(string.Format(Resources.TypeNotSupportedWith1Argument, desiredValidatorType));
                    }
                    currentValidator = (BasePropertyValidator)Activator.CreateInstance(validatorType, currentValidator);
                }
                elem.SetValidator(currentValidator);
            }
            // The string default is first converted by its variable type, and the two names
            // checked below then replace that result.
            elem.DefaultValue = ValuesDeserializer.GetConcreteValueFromString(_defaultValue, _typeProperty);
            if (_name == "FontSize")
            {
                Ft8xxFontSize result;
                // If the text is neither an Ft8xxFontSize name nor a number, TryParse leaves
                // result at the enum's zero value, and that value is stored.
                Enum.TryParse(_defaultValue, out result);
                elem.DefaultValue = result;
            }
            if(_name == "OnClick")
            {
                // OnClick always starts with the empty Guid, whatever DefaultValue text was given.
                elem.DefaultValue = Guid.Empty;
            }

            return elem;
        }

    }
}
