/*
 * Keeps a tri-state header checkbox in step with the IsSelected flags of a SourceList. Checking
 * the header sets every item to the same value. Any item's SelectionChanged recomputes the header
 * state, but only for items passed to SubscribeToSelectionEvent.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using Jalmenex.General.Interfaces;

namespace Jalmenex.ExternalInterfaces;
/// <summary>
/// The selection manager for ObservableCollection or SourceList{T} extension.
/// Manages ISelectionHeaderView.
/// </summary>
public class SelectionManager<T> where T: class, IComponentDescription
{
    private readonly SourceList<T> _componentSourceList;
    private readonly ISelectionHeaderView _view;
    /// <summary>
    /// While set, item notifications are ignored, so a bulk change does not recompute the header
    /// once per item.
    /// </summary>
    private bool _disableStateChanging;

    public SelectionManager(ISelectionHeaderView view, SourceList<T> observingList)
    {
        _view = view;
        _componentSourceList = observingList;

        // A null header state is treated as unchecked.
        _view.SelectionHeaderChanged += (sender, args) => ChangeSelection(_view.CheckState ?? false);
    }

    public void UnSubscribeToSelectionEvent(T component) => component.SelectionChanged -= OnItemSelectionChanged;

    public void SubscribeToSelectionEvent(T component) => component.SelectionChanged += OnItemSelectionChanged;

    private void OnItemSelectionChanged(object sender, System.EventArgs e)
    {
        if(_disableStateChanging)
            return;

        var states = _componentSourceList.Select(d=> d.IsSelected).Distinct().ToList();
        // One distinct value gives that value; mixed values give null. An empty list has no
        // distinct values, so it also gives null.
        bool? checkState = states.Count == 1 ? states.First() : null;

       _view.CheckState = checkState;
    }

    public void ChangeSelection(bool value)
    {
        _disableStateChanging = true;
        foreach(T item in _componentSourceList)
        {
            item.IsSelected = value;
        }
        // The header is not recomputed after the bulk change; it keeps the state the view already
        // has.
        _disableStateChanging = false;
    }
}
