namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization
{
    /// <summary>
    /// Serialized ScalarValue Descriminator (Do not remove or modify existent values)
    /// </summary>
    internal enum ScalarValueDiscriminator
    {
        /// <summary>
        /// Null at 1 is kept apart from None at 0, so an absent discriminator can be told from a
        /// stored null value.
        /// </summary>
        None = 0,

        Null = 1,

        Boolean = 2,

        Byte = 3,

        Int16 = 4,

        Int32 = 5,

        Int64 = 6,

        UInt16 = 7,

        UInt32 = 8,

        UInt64 = 9,

        Single = 10,

        Double = 11,

        Decimal = 12,

        String = 13,

        Guid = 14,
    }
}
