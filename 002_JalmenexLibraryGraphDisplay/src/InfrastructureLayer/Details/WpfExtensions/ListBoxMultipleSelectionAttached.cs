/*
 * Keeps a ListBox's selection and a bound IObservableRangeCollection in step in both directions.
 * Collection change events are replayed onto ListBox.SelectedItems. User selection changes are
 * pushed into the collection as ranges of removed and added items. Each direction unsubscribes
 * from the other side's event while it writes and resubscribes afterwards, so the two handlers
 * cannot trigger each other in a loop.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public class ListBoxMultipleSelectionAttached : Behavior<ListBox>
{
    /// <summary>
    /// Binds two-way by default. Its change callback moves the stored collection subscription from
    /// the old collection to the new one.
    /// </summary>
    public static readonly DependencyProperty SelectedItemsProperty = 
        DependencyProperty.Register("SelectedItems", typeof(IObservableRangeCollection), typeof(ListBoxMultipleSelectionAttached), 
            new FrameworkPropertyMetadata(
                default(IObservableRangeCollection), 
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                OnSelectedItemsChanged));

    /// <summary>
    /// One stored delegate, so the exact instance that was subscribed can later be removed, both
    /// here and in OnListBoxSelectionChanged.
    /// </summary>
    System.Collections.Specialized.NotifyCollectionChangedEventHandler _collectionChangedHandler;

    public IObservableRangeCollection SelectedItems
    {
        get => (IObservableRangeCollection) GetValue(SelectedItemsProperty);
        set => SetValue(SelectedItemsProperty, value);
    }
    
    private static void OnSelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var selection = (ListBoxMultipleSelectionAttached) d;
        // The old collection must be detached before the stored handler is replaced; in the
        // reverse order the old collection would keep a delegate that can no longer be removed.
        if (e.OldValue is System.Collections.Specialized.INotifyCollectionChanged observableOld)
            observableOld.CollectionChanged -= selection._collectionChangedHandler;
        
        selection._collectionChangedHandler = (s, args)=>OnItemsSourceChanged(selection, args);
        
        if (e.NewValue is System.Collections.Specialized.INotifyCollectionChanged observableNew)
            observableNew.CollectionChanged += selection._collectionChangedHandler;
    }

    protected override void OnAttached()
    {
        base.OnAttached();
        AssociatedObject.SelectionChanged += OnListBoxSelectionChanged;
    }

    protected override void OnDetaching()
    {
        base.OnDetaching();
        if (AssociatedObject != null)
            AssociatedObject.SelectionChanged -= OnListBoxSelectionChanged;
    }

    private static void OnItemsSourceChanged(ListBoxMultipleSelectionAttached selection, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
    {
        // Stops listening to the ListBox so the edits below do not echo back into the collection.
        selection.AssociatedObject.SelectionChanged -= selection.OnListBoxSelectionChanged;

        // Removals come before additions; a Replace event carries both lists and is handled by
        // this pair.
        if (args.OldItems != null)
        {
            foreach (var item in args.OldItems)
                selection.AssociatedObject.SelectedItems.Remove(item);
        }

        if (args.NewItems != null)
        {
            foreach (var item in args.NewItems)
                selection.AssociatedObject.SelectedItems.Add(item);
        }

        // Reset carries no item lists, so the ListBox selection is rebuilt from the collection.
        if (args.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
        {
            selection.AssociatedObject.SelectedItems.Clear();
            // A null SelectedItems leaves the ListBox selection empty after the clear.
            if (selection.SelectedItems is System.Collections.IEnumerable currentItems)
            {
                foreach (var item in currentItems)
                    selection.AssociatedObject.SelectedItems.Add(item);
            }
        }

        // Listening resumes only after every edit has been applied.
        selection.AssociatedObject.SelectionChanged += selection.OnListBoxSelectionChanged;
    }

    void OnListBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        //sync selection to attached prop
        var attachedSelection = (IObservableRangeCollection) GetValue(SelectedItemsProperty);
        // Requires SelectedItems to hold a collection before the user changes the selection.
        // Unhooking here keeps the range calls below from being replayed into the ListBox.
        attachedSelection.CollectionChanged -= _collectionChangedHandler;

        // One range call per direction: selecting C while A is selected in single-select mode
        // passes [A] to RemoveRange, tagged Reset, and [C] to AddRange, tagged Add.
        if (e.RemovedItems != null)
            attachedSelection.RemoveRange(e.RemovedItems, System.Collections.Specialized.NotifyCollectionChangedAction.Reset);
        if (e.AddedItems != null)
            attachedSelection.AddRange(e.AddedItems, System.Collections.Specialized.NotifyCollectionChangedAction.Add);

        attachedSelection.CollectionChanged += _collectionChangedHandler;
    }
}
