namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Фабрика для памяти по умолчанию
    /// </summary>
    public sealed class MemoryPoolDefaultFactory : MemoryPoolFactory
    {
        /// <summary>
        /// Default device models report that their memory pool requires initialisation.
        /// </summary>
        protected override bool IsInitialize => true;
    }

    /// <summary>
    /// Фабрика для памяти 200 модели
    /// </summary>
    public sealed class MemoryPool200Factory : MemoryPoolFactory
    {
        /// <summary>
        /// The 200 model reports that its memory pool needs no initialisation.
        /// </summary>
        protected override bool IsInitialize => false;
    }
}
