/*
 * Immutable snapshot for one input or output. It holds an InOutDescriptionSnapshot, a
 * configuration parameter node id, optional mode parameter and map ids, the Map of modes, an
 * optional bit-mask flag and the quick-settings parameter ids as one string.
 */
namespace Jalmenex.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;

public sealed class InputOutputDescriptionSnapshot
{
    public InputOutputDescriptionSnapshot(InOutDescriptionSnapshot inOutDescriptionSnapshot, 
        int configurationParamNodeKatId, int? modeParamId, int? mapId, Map parameterMap, 
        bool? usedBitMask, string quickSettingsParameterIds)
    {
        // Arguments are stored as given, with no null checks.
        InOutDescriptionSnapshot = inOutDescriptionSnapshot;
        ConfigurationParamNodeKatId = configurationParamNodeKatId;
        ModeParamId = modeParamId;
        MapId = mapId;
        ParameterMap = parameterMap;
        UsedBitMask = usedBitMask;
        QuickSettingsParameterIds = quickSettingsParameterIds;
    }
    
    public InOutDescriptionSnapshot InOutDescriptionSnapshot { get; }
    
    public int ConfigurationParamNodeKatId { get; }

    public int? ModeParamId { get; }

    public int? MapId { get; }

    public Map ParameterMap { get; }

    public bool? UsedBitMask { get; }
    
    public string QuickSettingsParameterIds { get; }
}
