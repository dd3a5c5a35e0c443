/*
 * Read-only descriptive data for a document: names, author, group and a Guid identity.
 */
using System;

namespace Jalmenex.General
{
    public interface IDocumentInfo
    {
        string DocumentName { get; }

        string Descriptor { get; }

        string Author { get; }

        string GroupName { get; }

        Guid UniqueId { get; }
    }
}
