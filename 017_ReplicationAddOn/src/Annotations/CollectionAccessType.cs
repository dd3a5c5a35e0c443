using System;

namespace ReplicationAddOn.Annotations
{
    /// <summary>
    /// Specifies the type of collection access.
    /// </summary>
    [Flags]
    public enum CollectionAccessType
    {
        /// <summary>
        /// Specifies that method does not use collection content.
        /// </summary>
        None = 0,

        /// <summary>
        /// Specifies that method only reads contents of the collection.
        /// </summary>
        Read = 1,

        /// <summary>
        /// Specifies that method modifies contents of the collection.
        /// </summary>
        ModifyExistingContent = 2,

        /// <summary>
        /// Specifies that method can change the collection itself (e.g. <c>Add()</c> method).
        /// </summary>
        UpdatedContent = ModifyExistingContent | 4
    }
}
