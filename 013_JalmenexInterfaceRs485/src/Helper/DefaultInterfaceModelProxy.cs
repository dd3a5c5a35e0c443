/*
 * Caches the default settings model in a static field shared by every caller: Get asks the host
 * only while the cache is null, and Set updates both the cache and the host.
 */
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.InterfaceRs485.Models;

namespace Jalmenex.InterfaceRs485.Helper;

internal sealed class DefaultInterfaceModelProxy
{
    private static BaseInterfaceRs485Model? _defaultModel;

    internal static BaseInterfaceRs485Model GetDefaultModel(IModuleInterfaceHost host)
    {
        return _defaultModel ??= (host.GetInterfaceDefaultSettings() as BaseInterfaceRs485Model)!;
    }

    internal static void SetDefaultModel(BaseInterfaceRs485Model defaultModel, IModuleInterfaceHost host)
    {
        _defaultModel = defaultModel;
        host.SetInterfaceDefaultSettings(defaultModel);
    }
}
