using System;
using System.Text;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.ProgrammableRelay;


namespace Jalmenex.LibraryGraphDisplay.Models.Properties.PropertyValidators
{
    /// <summary>
    /// Validator.
    /// </summary>
    [Serializable]
    internal sealed class ValidatorNoCyrillique : BasePropertyValidator
    {
        /// <summary>
        /// Constructor for ValidatorNoCyrillique.
        /// </summary>
        /// <param name="next">Next validator.</param>
        public ValidatorNoCyrillique(BasePropertyValidator next = null) : base(next)
        {
        }
        
        /// <summary>
        /// Virtual method for checking value. Realized by each validator class upon which very.
        /// </summary>
        /// <param name="newString">New value.</param>
        /// <param name="parent">Parent element's model. It is used for getting access to other properties.</param>
        protected override void CheckValue(ref object newString, VisualElementModel parent)
        {
            if (newString is IVariableDescriptor)
            {
                return;
            }

            var passWord = newString as string;
            // Null and non-string values are not checked, and an empty string passes because the
            // loop never runs.
            if (passWord != null)
            {
                // Получим строку в байтах
                byte[] encodeBytes = Encoding.GetEncoding(1251).GetBytes(passWord);
                for (uint i = 0; i < encodeBytes.Length; i++)
                {
                    // Each byte must be an ASCII digit (48–57) or a Latin letter (65–90, 97–122).
                    // Spaces, punctuation and every other byte throw
                    // MustIncludeOnlyDigitsAndLatin.
                    if (!((encodeBytes[i] >= 48 && encodeBytes[i] <= 57) ||
                          (encodeBytes[i] >= 65 && encodeBytes[i] <= 90) ||
                          (encodeBytes[i] >= 97 && encodeBytes[i] <= 122)))
                    {
                        throw new ArgumentException(Resources.MustIncludeOnlyDigitsAndLatin);
                    }
                }
            }
        }
    }
}
