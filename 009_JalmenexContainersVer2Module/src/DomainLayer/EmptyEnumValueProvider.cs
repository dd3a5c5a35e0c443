/*
 * Provides an enum value provider that holds no strings, through one shared instance. Every lookup
 * answers null, an empty pointer or an empty sequence.
 */
using Jalmenex.DeviceContainersVer2;
using Jalmenex.DeviceContainersVer2.ValueObjects;
using System.Collections.Generic;

namespace Jalmenex.ContainersVer2Module.DomainLayer
{
    internal sealed class EmptyEnumValueProvider : IEnumValueProvider
    {
        public static IEnumValueProvider Instance
        {
            get { return _instance; }
        }

        private EmptyEnumValueProvider()
        {
        }
        
        public string GetString(EnumValuePointer enumPointer)
        {
            return null;
        }
        
        public EnumValuePointer GetEnumValuePointer(string value, int min, int count)
        {
            return EnumValuePointer.Empty;
        }
        
        /// <summary>
        /// The range is always empty. A caller that scans the range for null or duplicate strings,
        /// as catalog validation does, therefore finds nothing to reject.
        /// </summary>
        public IEnumerable<string> GetStringRange(EnumValuePointer from, EnumValuePointer to)
        {
            yield break;
        }
        
        private static readonly IEnumValueProvider _instance
            = new EmptyEnumValueProvider();
    }
}
