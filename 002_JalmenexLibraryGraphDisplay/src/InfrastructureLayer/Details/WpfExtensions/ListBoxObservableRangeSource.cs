/*
 * Fills a ListBox's Items directly from a bound IObservableRangeCollection instead of through the
 * ListBox's ItemsSource. Whenever the property receives a new collection, the list is cleared and
 * refilled. The collection's change events are then mirrored: Add inserts at the reported index,
 * Remove removes by value, and Reset rebuilds from the whole collection. Other actions have no
 * case in the switch and change nothing.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public class ListBoxObservableRangeSource : Behavior<ListBox>
{
    public static readonly DependencyProperty ItemsSourceProperty =
        DependencyProperty.Register("ItemsSource", typeof(IObservableRangeCollection), typeof(ListBoxObservableRangeSource),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.None, ItemsSourceChanged));

    private System.Collections.Specialized.NotifyCollectionChangedEventHandler _collectionChangedHandler;

    public IObservableRangeCollection ItemsSource
    {
        get => (IObservableRangeCollection) GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }

    private static void ItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // The local function captures d, so each handler writes to the ListBox of the behavior
        // whose property changed.
        void CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            var listBox = ((ListBoxObservableRangeSource) d).AssociatedObject;

            switch (args.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    // Items go in at consecutive positions from NewStartingIndex, so two items
                    // reported at index 3 land at 3 and 4.
                    var newItems = args.NewItems ?? new object[0];
                    for (var i = 0; i < newItems.Count; i++)
                    {
                        var item = newItems[i];
                        listBox.Items.Insert(args.NewStartingIndex + i, item);
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    // Removal is by value; with duplicate items, the first equal entry in the
                    // ListBox goes.
                    foreach (var item in args.OldItems ?? new object[0])
                        listBox.Items.Remove(item);
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    // Reset carries no item lists, so the list is rebuilt from the collection.
                    listBox.Items.Clear();
                    foreach (var item in ((ListBoxObservableRangeSource) d).ItemsSource)
                        listBox.Items.Add(item);
                    break;
            }
        }
        var behavior = (ListBoxObservableRangeSource) d;
        // The old collection is detached before the stored handler is replaced, so the old
        // delegate can still be found and removed.
        if (e.OldValue is System.Collections.Specialized.INotifyCollectionChanged observableList)
            observableList.CollectionChanged -= behavior._collectionChangedHandler;

        behavior._collectionChangedHandler = CollectionChanged;
        if (e.NewValue is System.Collections.Specialized.INotifyCollectionChanged observableCollection)
            observableCollection.CollectionChanged += behavior._collectionChangedHandler;

        // AssociatedObject is null until the behavior is attached, so this needs ItemsSource to be
        // assigned after attachment.
        var listbox = ((ListBoxObservableRangeSource) d).AssociatedObject;

        // Editing Items directly requires the ListBox's own ItemsSource to stay unset.
        listbox.Items.Clear();
        // A null value, or one that is not an IList, leaves the list empty.
        foreach (var item in e.NewValue as IList ?? new object[0])
            listbox.Items.Add(item);
    }
}
