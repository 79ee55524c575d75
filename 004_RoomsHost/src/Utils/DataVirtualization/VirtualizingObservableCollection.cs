/*
 * Lazily loads items from an IItemsProvider in fixed-size pages and appends each fetched page's
 * items to the underlying ObservableCollection. TryLoadPage maps an index to a page and asks
 * RequestPage for it, plus one neighbouring page depending on where the index falls. RequestPage
 * records the page and its touch time, then goes through LoadPage, FetchPage and PopulatePage
 * synchronously. The two dictionaries share page indexes as keys, and CleanUpPages drops old
 * entries from both together.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;

namespace RoomsHost.Utils.DataVirtualization
{
    public class VirtualizingObservableCollection<T> : ObservableCollection<T>
    {
        #region Fields

        private readonly IItemsProvider<T> _itemsProvider;
        /// <summary>
        /// Used as-is by the single-argument constructor; it must be non-zero because TryLoadPage
        /// divides by it.
        /// </summary>
        private readonly int _pageSize = 100;
        private readonly long _pageTimeout = long.MaxValue;
        /// <summary>
        /// A null value means RequestPage has registered the page but no fetch result has been
        /// stored for it yet.
        /// </summary>
        private readonly Dictionary<int, IList<T>> _pages = new Dictionary<int, IList<T>>();
        private readonly Dictionary<int, DateTime> _pageTouchTimes = new Dictionary<int, DateTime>();

        #endregion Fields

        #region .Ctor

        /// <summary>
        /// Create a new virtualizing collection based on the supplied <see cref="IItemsProvider{T}"/>
        /// </summary>
        /// <param name="itemsProvider">The <see cref="IItemsProvider{T}"/> to use as a source of items in this collection</param>
        /// <param name="pageSize">The number of items to load at a time</param>
        public VirtualizingObservableCollection(IItemsProvider<T> itemsProvider, int pageSize)
        {
            _itemsProvider = itemsProvider;
            _pageSize = pageSize;

            // Index 0 has offset 0 on page 0, so this fetches only page 0 and no neighbour.
            TryLoadPage(0);
        }

        public VirtualizingObservableCollection(IItemsProvider<T> itemsProvider)
        {
            _itemsProvider = itemsProvider;

            TryLoadPage(0);
        }
        #endregion .Ctor
        #region Properties

        public IItemsProvider<T> ItemsProvider
        {
            get { return _itemsProvider; }
        }
        public int PageSize
        {
            get { return _pageSize; }
        }

        public long PageTimeout
        {
            get { return _pageTimeout; }
        }

        #endregion Properties

        #region IList<T> Members

        /// <summary>
        /// Drops pages whose last touch is more than PageTimeout milliseconds old, keeping page 0;
        /// only the bookkeeping entries go, and items already added to the collection stay.
        /// </summary>
        public void CleanUpPages()
        {
            // Copies the keys first because removing from a Dictionary while enumerating it
            // throws.
            List<int> keys = new List<int>(_pageTouchTimes.Keys);
            foreach (int key in keys)
            {
                // page 0 is a special case, since WPF ItemsControl access the first item frequently
                if (key != 0 && Math.Abs((DateTime.UtcNow - _pageTouchTimes[key]).TotalMilliseconds) > PageTimeout)
                {
                    _pages.Remove(key);
                    _pageTouchTimes.Remove(key);
                    Trace.WriteLine("Removed Page: " + key);
                }
            }
        }

        /// <summary>
        /// With PageSize 100, index 260 gives page 2 offset 60, past the half, so page 3 is also
        /// requested; index 230 gives offset 30, so page 1 is requested; offset exactly 50 requests
        /// neither neighbour.
        /// </summary>
        public void TryLoadPage(int index)
        {
            // determine which page and offset within page
            int pageIndex = index / PageSize;
            int pageOffset = index % PageSize;

            // request primary page
            RequestPage(pageIndex);

            // if next item is in the next page, request that too
            if (pageOffset > PageSize / 2 && pageIndex < FetchCount() / PageSize)
            {
                // Bounded by FetchCount()/PageSize: with 250 items and size 100 the bound is 2, so
                // page 2 never requests page 3.
                RequestPage(pageIndex + 1);
            }
            // if previous item is in the last page, request that too
            if (pageOffset < PageSize / 2 && pageIndex > 0)
            {
                RequestPage(pageIndex - 1);
            }
        }


        public void TryLoadPage(T item)
        {
            // An item not in the collection gives -1, and nothing is loaded.
            int index = IndexOf(item);
            if (index >= 0)
            {
                TryLoadPage(index);
            }
        }

        /// <summary>
        /// Stores the page only if RequestPage registered it, then appends its items to the end, so
        /// collection order follows the order pages arrive rather than page index.
        /// </summary>
        protected virtual void PopulatePage(int pageIndex, IList<T> page)
        {
            Trace.WriteLine("Page populated: " + pageIndex);

            if (_pages.ContainsKey(pageIndex))
            {
                _pages[pageIndex] = page;

                foreach (T val in page)
                {
                    this.Add(val);
                }
            }

        }
        /// <summary>
        /// A new page is registered with null and timestamped before loading; a known page gets a
        /// fresh timestamp and is fetched again only if its stored list is null or empty.
        /// </summary>
        protected virtual void RequestPage(int pageIndex)
        {
            if (!_pages.ContainsKey(pageIndex))
            {
                _pages.Add(pageIndex, null);
                _pageTouchTimes.Add(pageIndex, DateTime.UtcNow);
                Trace.WriteLine("Added page: " + pageIndex);

                LoadPage(pageIndex);
            }
            else
            {
                _pageTouchTimes[pageIndex] = DateTime.UtcNow;

                if (_pages[pageIndex] == null || _pages[pageIndex].Count == 0)
                {
                    Trace.WriteLine("Request page again: " + pageIndex);

                    LoadPage(pageIndex);
                }
            }
        }

        protected virtual void LoadPage(int pageIndex)
        {
            PopulatePage(pageIndex, FetchPage(pageIndex));
        }

        protected IList<T> FetchPage(int pageIndex)
        {
            // Page 3 with size 100 asks the provider for 100 items starting at 300.
            return ItemsProvider.FetchRange(pageIndex * PageSize, PageSize);
        }

        protected int FetchCount()
        {
            return ItemsProvider.FetchCount();
        }

        #endregion
    }
}
