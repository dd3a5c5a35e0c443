/*
 * Loads the Roboto font family from this assembly's FontsInfo pack resource on first read and
 * caches it for later reads.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Jalmenex.LibraryGraphDisplay.Proxies
{
    public class FontPresenterProxy
    {
        private FontFamily _fontFamily;

        public FontFamily FontFamily
        {
            get
            {
                if (_fontFamily == null)
                {
                    try
                    {
                        _fontFamily = new FontFamily(new Uri("pack://application:,,,"),
                            "/Jalmenex.LibraryGraphDisplay;component/FontsInfo/#Roboto");
                    }
                    catch (Exception e)
                    {
                        // On failure, the error is shown and null is returned. Because the cache
                        // stays null, the next read tries again.
                        MessageBox.Show(e.Message);
                    }
                }
                return _fontFamily;
            }
        }
    }
}
