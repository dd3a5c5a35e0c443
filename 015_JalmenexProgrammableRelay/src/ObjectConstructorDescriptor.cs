using System;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Дескриптор для конструктора объекта.
    /// Используется, когда напрямую указываются свойства или аргументы конструктора.
    /// </summary>
    [Serializable]
    public sealed class ObjectConstructorDescriptor
    {
        public string Type { get; set; }
        public string Arguments { get; set; }
    }
}
