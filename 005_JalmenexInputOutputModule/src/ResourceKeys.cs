namespace Jalmenex.InputOutputModule
{
    /// <summary>
    /// Keys of the property sheets' categories in Properties.Resources; the sheets pass them with nameof.
    /// </summary>
    internal static class Category
    {
        internal const string Main = nameof(Main), Settings = nameof(Settings);
    }

    /// <summary>
    /// Keys of the property sheets' display names in Properties.Resources.
    /// </summary>
    internal static class DisplayName
    {
        internal const string AntiBounceFilter = nameof(AntiBounceFilter), Comment = nameof(Comment), DiscreteFilter = nameof(DiscreteFilter),
            DotValue = nameof(DotValue), HighLimit = nameof(HighLimit), Level0 = nameof(Level0), Level1 = nameof(Level1),
            LowLimit = nameof(LowLimit), SensorType = nameof(SensorType), WorkMode = nameof(WorkMode);
    }

    /// <summary>
    /// Keys of the property sheets' descriptions in Properties.Resources.
    /// </summary>
    internal static class Description
    {
        internal const string AntiBounceFilter = nameof(AntiBounceFilter), Comment = nameof(Comment), DiscreteFilter = nameof(DiscreteFilter),
            DiscrettLevel0 = nameof(DiscrettLevel0), DiscrettLevel1 = nameof(DiscrettLevel1), DotValue = nameof(DotValue),
            HighLimit = nameof(HighLimit), LowLimit = nameof(LowLimit), SensorType = nameof(SensorType), WorkMode = nameof(WorkMode);
    }
}
