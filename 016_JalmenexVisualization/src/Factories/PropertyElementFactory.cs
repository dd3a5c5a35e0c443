/*
 * Holds a serializable description of a property, and Create turns it into a BasePropertyElement.
 * Create builds the element type by name from this assembly and localizes Category, Description
 * and DisplayName through resource keys. It then wraps the listed validators into one chain and
 * fills in the default value, which is localized only for fonts.
 */
using Jalmenex.ProgrammableRelay;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.Visualization.Factories
{
    [Serializable]
    public sealed class PropertyElementFactory
    {
        private string _category;
        private string _defaultValue;
        private string _description;
        private string _displayName;
        private bool _isReadOnly;
        private string _name;
        private string _typeName;
        private VariableType _typeProperty;
        private List<string> _validatorTypes;
        public List<string> ValidatorTypes
        {
            get => _validatorTypes;
            set => _validatorTypes = value;
        }
        public VariableType TypeProperty
        {
            get => _typeProperty;
            set => _typeProperty = value;
        }
        public bool IsReadOnly
        {
            get => _isReadOnly;
            set => _isReadOnly = value;
        }
        public string Name
        {
            get => _name;
            set => _name = value;
        }
        public string Category
        {
            get => _category;
            set => _category = value;
        }
        public string Description
        {
            get => _description;
            set => _description = value;
        }
        public string DisplayName
        {
            get => _displayName;
            set => _displayName = value;
        }
        public string DefaultValue
        {
            get => _defaultValue;
            set => _defaultValue = value;
        }
        public string TypeName
        {
            get => _typeName;
            set => _typeName = value;
        }
        /// <summary>
        /// _typeName must resolve to a type with a constructor taking (name, VariableType); an
        /// assembly name in it or in a validator's name is read as this program's one assembly.
        /// Category, Description and DisplayName are resource keys and must exist, or Create
        /// throws.
        /// </summary>
        internal BasePropertyElement Create()
        {
            // Only the text before the first comma is used, so "Ns.Type, Asm" looks up "Ns.Type".
            // GetType with true throws when the type is missing, and a null _typeName throws.
            Type createType = typeof(PropertyElementFactory).Assembly.GetType(_typeName.Split(',')[0].Trim(), true)
                ?? throw new NotSupportedException(String.Format(Properties.Resources.TypeNotSupported, _typeName));
            var pe = (BasePropertyElement)Activator.CreateInstance(createType, _name, _typeProperty)
                ?? throw new InvalidOperationException();

            // Format characters (Unicode category Cf) are stripped from each key before lookup. A
            // missing resource throws ArgumentNullException with the raw key as its parameter
            // name.
            pe.Category = Properties.Resources.ResourceManager.GetString(
                RemoveHiddenSymbols(Category)) ?? throw new ArgumentNullException(Category);
            pe.Description = Properties.Resources.ResourceManager.GetString(
                RemoveHiddenSymbols(Description)) ?? throw new ArgumentNullException(Description);
            pe.DisplayName = Properties.Resources.ResourceManager.GetString(
                RemoveHiddenSymbols(DisplayName)) ?? throw new ArgumentNullException(DisplayName);
            // _validatorTypes must not be null. Each validator is built with the previous one as
            // its constructor argument, so the last in the list wraps the rest. For example,
            // ["A","B"] builds A(null), then B(A), and B is set on the element.
            if (_validatorTypes.Count > 0)
            {
                BasePropertyValidator validator = null;
                foreach (string validatorTypeName in _validatorTypes)
                {
                    // This lookup passes no throw flag, so an unknown name returns null and leads
                    // to NotSupportedException.
                    Type createValidatorType = typeof(PropertyElementFactory).Assembly.GetType(validatorTypeName.Split(',')[0].Trim())
                        ?? throw new NotSupportedException(string.Format(Properties.Resources.TypeNotSupported, validatorTypeName));
                    validator = (BasePropertyValidator)Activator.CreateInstance(createValidatorType, validator);
                }

                pe.SetValidator(validator);
            }

            // For a Font property, a non-empty DefaultValue is tried as a resource key and kept as
            // it is when no resource matches. Other types, and an empty value, use DefaultValue
            // unchanged. No format characters are stripped here.
            pe.DefaultValue = pe.TypeProperty == VariableType.Font && !String.IsNullOrEmpty(DefaultValue)
                ? Properties.Resources.ResourceManager.GetString(DefaultValue) ?? DefaultValue : DefaultValue;
            return pe;
        }

        /// <summary>
        /// Returns the same string when it holds no format characters; otherwise it builds a new
        /// one without them. A null input throws.
        /// </summary>
        private static string RemoveHiddenSymbols(string input)
        {
            if (!input.Any(c => char.GetUnicodeCategory(c) == System.Globalization.UnicodeCategory.Format))
                return input;

            return new string(input.Where(c => char.GetUnicodeCategory(c) != System.Globalization.UnicodeCategory.Format).ToArray());
        }
    }
}
