/*
 * Describes a selectable component with identity, type, tags and two nullable state flags,
 * notifying listeners of property and selection changes.
 */
using Jalmenex.General;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Jalmenex.General.Interfaces
{
    public interface IComponentDescription : INotifyPropertyChanged
    {
        event EventHandler SelectionChanged;

        bool IsSelected { get; set; }
        string Name { get; }
        string Description { get; }
        Guid UniqueId { get; }
        ComponentTypesEnum Type { get; }
        /// <summary>
        /// Null is a third state here besides true and false.
        /// </summary>
        bool? InProjectState { get; set; }
        bool? InLibraryState { get; set; }
        List<string> Tags { get; set; }

        bool CheckTags(IEnumerable<string> tags);
    }
}
