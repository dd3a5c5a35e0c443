namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization
{
    /// <summary>
    /// Serialized PropertyValue Descriminator (Do not remove or modify existent values)
    /// </summary>
    internal enum PropertyValueDiscriminator
    {
        /// <summary>
        /// Persisted numbers; add new kinds after 13 only.
        /// </summary>
        None = 0,

        /// <summary>
        /// A Scalar holds one primitive value, whose exact type is written with
        /// ScalarValueDiscriminator.
        /// </summary>
        Scalar = 1, // bool, string, byte, int16, int32, int64, float, double, decimal, guid

        Points = 2,

        ImageData = 3,

        Variable = 4,

        Enum = 5,

        DynamicStrings = 6,

        ActionGroup = 7,

        MenuElements = 8,

        Trends = 9,

        Axes = 10,

        Parameters = 11,

        EllipseData = 12,

        ConstantOptionalVariableState = 13,

        DynamicColors = 14,
    }
}
