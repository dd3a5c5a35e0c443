namespace Jalmenex.ExternalData
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using Microsoft.Win32;

    /// <summary>
    /// Класс для для получения содержимого прошивок. 
    /// </summary>
    [Serializable]
    public sealed class SourceData : General.ISourceData
    {
        /// <include file='ExternalDataXMLDoc.xml' path='ExternalDataDocs/ExternalData[@name="GetTargets"]/*'/>
        public IEnumerable<Stream> GetTargets()
        {
            Assembly assembly = this.GetType().Assembly;
            
            Stream[] embeddedTargets = new[]
            {
                assembly.GetManifestResourceStream("Jalmenex.ExternalData.macro.tag"),
                assembly.GetManifestResourceStream("Jalmenex.ExternalData.PR110.tag"),
                assembly.GetManifestResourceStream("Jalmenex.ExternalData.PR110c.tag"),
                assembly.GetManifestResourceStream("Jalmenex.ExternalData.PR110h.tag"),
                assembly.GetManifestResourceStream("Jalmenex.ExternalData.PR110hc.tag"),
                assembly.GetManifestResourceStream("Jalmenex.ExternalData.PR120.tag"),
                assembly.GetManifestResourceStream("Jalmenex.ExternalData.PR120c.tag"),
                assembly.GetManifestResourceStream("Jalmenex.ExternalData.PR120h.tag"),
                assembly.GetManifestResourceStream("Jalmenex.ExternalData.PR120hc.tag"),
                assembly.GetManifestResourceStream("Jalmenex.ExternalData.PR114.tag"),
                assembly.GetManifestResourceStream("Jalmenex.ExternalData.PR114c.tag"),
                assembly.GetManifestResourceStream("Jalmenex.ExternalData.PR200-220.1.tag"),
                assembly.GetManifestResourceStream("Jalmenex.ExternalData.PR200-220.2.tag"),
                assembly.GetManifestResourceStream("Jalmenex.ExternalData.PR200-24.1.tag"),
                assembly.GetManifestResourceStream("Jalmenex.ExternalData.PR200-24.2.tag"),
                assembly.GetManifestResourceStream("Jalmenex.ExternalData.DisplayPanel120.tag"),
                assembly.GetManifestResourceStream("Jalmenex.ExternalData.PRdemo.tag")
            };

            // Nothing in this method runs until the caller starts enumerating. A missing resource
            // yields null rather than throwing. These embedded streams are not disposed here, so
            // the caller owns them.
            foreach (Stream target in embeddedTargets)
            {
                yield return target;
            }

            string instDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Targets");

            string[] files;
            try
            {
                // GetFiles runs outside the loop because C# forbids a yield return inside a try
                // block that has a catch. The files are collected first, and the yields happen
                // afterwards.
                files = Directory.GetFiles(instDir, "*.tag", SearchOption.AllDirectories);
            }
            catch (DirectoryNotFoundException)
            {
                //если не найден каталог с ресурсами, то просто ничего не делаем
                yield break;
            }

            foreach (string file in files)
            {
                // Each file stream is disposed as soon as the caller asks for the next item or
                // stops enumerating. A consumer must finish reading a stream before moving on.
                // GetFiles already returns full paths, so Path.Combine returns file unchanged.
                using (FileStream fs = File.OpenRead(Path.Combine(instDir, file)))
                {
                    yield return fs;
                }
            }
        }

        /// <include file='ExternalDataXMLDoc.xml' path='ExternalDataDocs/ExternalData[@name="GetResource"]/*'/>
        public Stream GetResource(string resource)
        {
            Assembly assembly = this.GetType().Assembly;
            // The name must be the full, case-sensitive manifest name. An unknown name returns
            // null.
            return assembly.GetManifestResourceStream(resource);
        }

        /// <include file='ExternalDataXMLDoc.xml' path='ExternalDataDocs/ExternalData[@name="GetFileFirmware"]/*'/>
        public Stream GetFileFirmware(UInt16 id)
        {
            // Known device codes always use the bundled image, and the registry is consulted only
            // for other codes.
            switch (id)
            {
                case 0xDB88: return GetType().Assembly.GetManifestResourceStream("Jalmenex.ExternalData.Firmwares.PR110H_V2_81_factory.fw");
                case 0xDE88: return GetType().Assembly.GetManifestResourceStream("Jalmenex.ExternalData.Firmwares.PR110_V1_81_factory.fw");
                case 0xDA88: return GetType().Assembly.GetManifestResourceStream("Jalmenex.ExternalData.Firmwares.PR110C_V2_81_factory.fw");
                case 0xDF88: return GetType().Assembly.GetManifestResourceStream("Jalmenex.ExternalData.Firmwares.PR110HC_V2_81_factory.fw");

                case 0xDC88: return GetType().Assembly.GetManifestResourceStream("Jalmenex.ExternalData.Firmwares.PR110_V2_81_factory.fw");
                case 0xDE12: return GetType().Assembly.GetManifestResourceStream("Jalmenex.ExternalData.Firmwares.PR120_V2_81_factory.fw");

                case 0xDA12: return GetType().Assembly.GetManifestResourceStream("Jalmenex.ExternalData.Firmwares.PR120C_V2_81_factory.fw");
                case 0xDB12: return GetType().Assembly.GetManifestResourceStream("Jalmenex.ExternalData.Firmwares.PR120H_V2_81_factory.fw");
                case 0xDF12: return GetType().Assembly.GetManifestResourceStream("Jalmenex.ExternalData.Firmwares.PR120HC_V2_81_factory.fw");
                case 0xDC12: return GetType().Assembly.GetManifestResourceStream("Jalmenex.ExternalData.Firmwares.PR120A_V3_11_factory.fw");
                case 0xDD12: return GetType().Assembly.GetManifestResourceStream("Jalmenex.ExternalData.Firmwares.PR120AC_v3_11_factory.fw");

                case 0x0017: return GetType().Assembly.GetManifestResourceStream("Jalmenex.ExternalData.Firmwares.PR200AC_V1_06_factory.fw");
                case 0x0019: return GetType().Assembly.GetManifestResourceStream("Jalmenex.ExternalData.Firmwares.PR200ACA_V1_06_factory.fw");
                case 0x0016: return GetType().Assembly.GetManifestResourceStream("Jalmenex.ExternalData.Firmwares.PR200DC_V1_06_factory.fw");
                case 0x0018: return GetType().Assembly.GetManifestResourceStream("Jalmenex.ExternalData.Firmwares.PR200DCA_V1_06_factory.fw");
                case 0x001B: return GetType().Assembly.GetManifestResourceStream("Jalmenex.ExternalData.Firmwares.IP120_V1_06_factory.fw");
                case 0xEE10: return GetType().Assembly.GetManifestResourceStream("Jalmenex.ExternalData.Firmwares.HE5580_2_86_factory.fw");
                case 0x12: return GetType().Assembly.GetManifestResourceStream("Jalmenex.ExternalData.Firmwares.PR_DEMO_V1_1_factory.fw");

                default:
                    // The hex form has no padding. For example, 0x00AB becomes the key "AB", not
                    // "00AB".
                    string devkey = id.ToString("X", CultureInfo.InvariantCulture);
                    // GetValue returns null when either the key or the "File" value is absent.
                    // Both cases give a null result.
                    var fileName = Registry.GetValue(@"HKEY_CURRENT_USER\Software\JALMENEX\JALMENEX Logic\Firmwares\" + devkey, "File", null);
                    if (fileName == null)
                    {
                        return null;
                    }

                    // If the registered path does not exist, this throws instead of returning
                    // null. The caller owns the opened stream.
                    return File.OpenRead(fileName.ToString());
            }
        }

        /// <summary>
        /// Описания модулей расширения, встроенные в сборку (Jalmenex.ExternalData.Modules.*.tag).
        /// </summary>
        public IEnumerable<Stream> GetModuleTargets()
        {
            Assembly assembly = this.GetType().Assembly;
            foreach (string name in assembly.GetManifestResourceNames())
            {
                if (name.StartsWith("Jalmenex.ExternalData.Modules.", StringComparison.Ordinal))
                {
                    yield return assembly.GetManifestResourceStream(name);
                }
            }
        }

        /// <include file='ExternalDataXMLDoc.xml' path='ExternalDataDocs/ExternalData[@name="GetTargetsModule"]/*'/>
        public Stream[] GetTargetsModule(UInt16 id)
        {
            Assembly assembly = this.GetType().Assembly;
            switch (id)
            {
                case 0xEE10:
                    // This code matches the firmware case above. No other code has module
                    // descriptions. Any element may be null if its resource is missing.
                    return new[]{
                        assembly.GetManifestResourceStream("Jalmenex.ExternalData.Modules.he5626.tag"),
                        assembly.GetManifestResourceStream("Jalmenex.ExternalData.Modules.he5620.tag"),
                        assembly.GetManifestResourceStream("Jalmenex.ExternalData.Modules.he5630.tag"),
                        assembly.GetManifestResourceStream("Jalmenex.ExternalData.Modules.he5635_0.tag"),
                        assembly.GetManifestResourceStream("Jalmenex.ExternalData.Modules.he5635_1.tag"),
                        assembly.GetManifestResourceStream("Jalmenex.ExternalData.Modules.he5635_2.tag"),
                        assembly.GetManifestResourceStream("Jalmenex.ExternalData.Modules.he5640.tag")
                                 };

                default: return null;
            }
        }
    };
}
