using System;

namespace Jalmenex.General {
    /// <summary>
    /// A pair that XmlSerializer can write and read: public settable items and a parameterless constructor.
    /// </summary>
    [Serializable]
    public sealed class Tuple<T1, T2> {
        public T1 Item1 { get; set; }

        public T2 Item2 { get; set; }
    }
}
