/*
 * Header with a nullable check state, so null is possible besides checked and unchecked, plus a
 * change event.
 */
using System;

namespace Jalmenex.ExternalInterfaces;
public interface ISelectionHeaderView
{
    bool? CheckState { get; set; }

    event EventHandler SelectionHeaderChanged;
}
