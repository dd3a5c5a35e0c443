using System;
using System.Globalization;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay
{
    /// <summary>
    /// A link of a chain of property validators: each checks (and may correct) the value, then
    /// hands it to the next.
    /// </summary>
    [Serializable]
    public abstract class BasePropertyValidator : IPropertyValidator
    {
        /// <summary>
        /// Names of the control properties that bound a numeric value.
        /// </summary>
        protected const string PrecisionPropertyName = "Precision";
        protected const string MinValuePropertyName = "MinValue";
        protected const string MaxValuePropertyName = "MaxValue";

        private readonly BasePropertyValidator _next;

        protected BasePropertyValidator(BasePropertyValidator next)
        {
            _next = next;
        }

        public void Validate(ref object value, IControl parent)
        {
            CheckValue(ref value, parent);
            _next?.Validate(ref value, parent);
        }

        protected abstract void CheckValue(ref object newValue, IControl parent);

        /// <summary>
        /// Reads the entered value as a number; a value that is no number of that type is reported
        /// with the allowed range. Keeping the number inside the range is the caller's job.
        /// </summary>
        protected static double ToDouble(object value, double minValue, double maxValue) =>
            Read(() => Convert.ToDouble(value, CultureInfo.CurrentCulture), minValue, maxValue);

        protected static float ToSingle(object value, float minValue, float maxValue) =>
            Read(() => Convert.ToSingle(value, CultureInfo.CurrentCulture), minValue, maxValue);

        protected static int ToInt32(object value, int minValue, int maxValue) =>
            Read(() => Convert.ToInt32(value, CultureInfo.CurrentCulture), minValue, maxValue);

        protected static ushort ToUInt16(object value, ushort minValue = 0, ushort maxValue = ushort.MaxValue) =>
            Read(() => Convert.ToUInt16(value, CultureInfo.CurrentCulture), minValue, maxValue);

        protected static uint ToUInt32(object value, uint minValue, uint maxValue) =>
            Read(() => Convert.ToUInt32(value, CultureInfo.CurrentCulture), minValue, maxValue);

        private static T Read<T>(Func<T> convert, object minValue, object maxValue)
        {
            try
            {
                return convert();
            }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is InvalidCastException)
            {
                throw new ArgumentException(string.Format(Resources.ErrorValueRange, minValue, maxValue), e);
            }
        }
    }
}
