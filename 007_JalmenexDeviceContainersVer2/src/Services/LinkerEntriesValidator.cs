/*
 * Rejects a description item whose linker modifiers include any string outside a fixed allowlist
 * by throwing FormatException; an empty modifier sequence passes.
 */
using System;
using System.Linq;
using Jalmenex.DeviceContainersVer2.Properties;

namespace Jalmenex.DeviceContainersVer2.Services
{
    public class LinkerEntriesValidator
    {
        private readonly string[] _validModifiers;

        public LinkerEntriesValidator()
        {
            _validModifiers = new[] {
                "M0x00",
                "M0x03", "M0x06", "M0x07", "M0x08", "M0x09", "M0x0A", "M0x0C", "M0x0E"
            };
        }

        public void Validate(DescriptionItem links)
        {
            // Matching is exact and case-sensitive, and the first unlisted modifier stops the
            // scan.
            if(links.GetAllModifiersFromLinker().Any(modifier => !_validModifiers.Contains(modifier)))
                throw new FormatException(Resources.UnsupportedLinkerModifiers);
        }
    }
}
