/*
 * Supplies the current language value and the languages that are supported.
 */
using System.Collections.Generic;

namespace Jalmenex.DeviceContainersVer2.Services
{
    public interface IGetCurrentLanguage
    {
        string GetCurrentLanguageValue();
        IEnumerable<string> GetSupportedLanguages();
    }
}
