/*
 * Export metadata exposing a single Type, read through HostType.
 */
using System;

namespace Jalmenex.General
{
    public interface IAddOnExportMetadata
    {
        Type HostType { get; }
    }
}
