/*
 * Add-on host that reports a Version through GetJalmenexLogicVersion.
 */
using System;

namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IAddOnHost
    {
        Version GetJalmenexLogicVersion();
    }
}
