/*
 * Builds an extended wizard page from a delegate passed in for stepping forward.
 */
using System;

namespace Jalmenex.ExternalInterfaces
{
    public interface IExtendedVersion
    {
        IWizardPage GetPageExtended(Delegate stepForwardMethod);
    }
}
