/*
 * An exception type that carries nothing beyond the base Exception. It offers the four standard
 * constructors, including the protected serialization one that goes with the [Serializable]
 * attribute.
 */
namespace Jalmenex.LibraryGraphDisplay.Classes
{
    [Serializable]
    public class ScreenTypeMismatchException : Exception
    {
        public ScreenTypeMismatchException(string message) : base(message)
        {
        }

        public ScreenTypeMismatchException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected ScreenTypeMismatchException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        public ScreenTypeMismatchException()
        {
        }
    }
}
