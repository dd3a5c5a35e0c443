/*
 * Maps the current thread culture's two-letter language name to the code used in descriptor
 * display name keys, through one shared instance.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Jalmenex.DeviceContainersVer2.Services
{
  public sealed class CurrentLanguageService : IGetCurrentLanguage
  {
    /// <summary>
    /// Invariant culture (iv) and English share 0x81, so there are four distinct codes; an unlisted
    /// culture gets the value of the first entry enumerated.
    /// </summary>
    static readonly Dictionary<string, string> _languageDictionary = new Dictionary<string, string>()
    {
      { "iv", "0x81" },
      { "en", "0x81" },
      { "ru", "0x82" },
      { "de", "0x83" },
      { "uk", "0x84" }
    };

    public static IGetCurrentLanguage Instance { get; } = new CurrentLanguageService();

    CurrentLanguageService()
    {
    }

    public string GetCurrentLanguageValue()
    {
      if (!_languageDictionary.TryGetValue(Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName, out var convertedCurrentLanguage))
      {
        return _languageDictionary.FirstOrDefault().Value;
      }

      return convertedCurrentLanguage;
    }

    public IEnumerable<string> GetSupportedLanguages()
    {
      return _languageDictionary.Values.Distinct();
    }
  }
}
