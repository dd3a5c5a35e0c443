/*
 * Applies a style by id to a whole user group node, or applies styling from a group to one control
 * model.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Tree.Models;
using System;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    public interface IGroupStyleApplicationService
    {
        void ApplyToGroup(UserGroupNode group, Guid styleId);

        void ApplyToControl(UserGroupNode group, ControlModel control);
    }
}
