using System;
using System.Text;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    /// <summary>
    /// Валидатор проверяет, что строка состоит только из символов кодовой страницы 1251 (латиница,
    /// кириллица, цифры и знаки), которые есть в шрифтах устройства.
    /// </summary>
    [Serializable]
    internal sealed class BasicCharactersValidator : BasePropertyValidator
    {
        public BasicCharactersValidator(BasePropertyValidator? next = null) : base(next)
        {
        }

        protected override void CheckValue(ref object newString, IControl parent)
        {
            if (newString is string inputString)
            {
                // A character the code page lacks comes back from the round trip as '?'.
                var encoding = Encoding.GetEncoding(1251);
                if (encoding.GetString(encoding.GetBytes(inputString)) != inputString)
                {
                    throw new ArgumentException(Properties.Resources.ErrorSymbolsAreNotSupported);
                }
            }
        }
    }
}
