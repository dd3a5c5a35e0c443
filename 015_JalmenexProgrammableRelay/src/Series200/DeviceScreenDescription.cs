/*
 * A plain settable pair of strings, a library and a class name, each kept in its own field without
 * checks.
 */
namespace Jalmenex.ProgrammableRelay.Series200
{
    public sealed class DeviceScreenDescription
    {
        private string _library;
        public string Library
        {
            get => _library;
            set => _library = value;
        }

        private string _className;
        public string ClassName
        {
            get => _className;
            set => _className = value;
        }
    }
}
