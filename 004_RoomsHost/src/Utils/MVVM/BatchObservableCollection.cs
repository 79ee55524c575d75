/*
 * Collection that can add many items with one Reset notification and can hold back change
 * notifications while suspended. AddRange writes to the inner Items list, so no per-item events
 * fire, then raises Count, indexer and Reset notifications once. A shared counter tracks
 * suspension. While the counter is above zero, OnCollectionChanged only records that a change
 * happened. Resuming with fireCollectionChanged replays those changes as one Reset.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;

namespace RoomsHost.Utils.MVVM;

public class BatchObservableCollection<T> : ObservableCollection<T>
{
    private int suspendCount;
    private bool hasCollectionChangedInSuspend;
    public event EventHandler CollectionAllChanged;
    public BatchObservableCollection()
    {
    }

    public BatchObservableCollection(IEnumerable<T> collection) : base(collection)
    {
    }

    public BatchObservableCollection(List<T> list) : base(list)
    {
    }

    protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        // Suspended events are dropped, not queued: only the flag survives. PropertyChanged for
        // Count and Item[] still fires, because only OnCollectionChanged checks the counter.
        if (suspendCount > 0)
        {
            hasCollectionChangedInSuspend = true;
            return;
        }

        base.OnCollectionChanged(e);
    }
    public void AddRange(IEnumerable<T> range)
    {
        foreach (var item in range)
        {
            Items.Add(item);
        }
        OnPropertyChanged(new PropertyChangedEventArgs("Count"));
        OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
        OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
    }

    public void Reset(IEnumerable<T> range)
    {
        Items.Clear();
        AddRange(range);
    }

    public void SuspendCollectionChanged()
    {
        Interlocked.Increment(ref suspendCount);
        hasCollectionChangedInSuspend = false;
    }

    public void ResumeCollectionChanged(bool fireCollectionChanged = false)
    {
        if (suspendCount <= 0)
        {
            return;
        }

        Interlocked.Decrement(ref suspendCount);

        // If an outer suspension is still active, the Reset raised here is swallowed again and
        // only sets the flag back to true.
        if (fireCollectionChanged && hasCollectionChangedInSuspend)
        {
            hasCollectionChangedInSuspend = false;
            OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
        }
    }

    /// <summary>
    /// CollectionAllChanged is raised only here, never by the collection's own changes.
    /// </summary>
    public void FinishChanged()
    {
        CollectionAllChanged?.Invoke(this, EventArgs.Empty);
    }
}
