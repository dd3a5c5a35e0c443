/*
 * Implements IExtendedVersion as a factory returning a PageExtended wizard page wired to the
 * supplied step-forward delegate.
 */
using System;
using Jalmenex.ExternalInterfaces;

namespace Jalmenex.ExtendedVersion
{
    [Serializable]
    public sealed class ExtendedVersion : IExtendedVersion
    {
        public IWizardPage GetPageExtended(Delegate stepForwardMethod)
        {
            return new PageExtended(stepForwardMethod);
        }
    }
}
