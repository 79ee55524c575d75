using System.Collections.Generic;

namespace RoomsHost.Utils.DataVirtualization
{
    /// <summary>
    /// A data provider for data sets.
    /// </summary>
    /// <typeparam name="T">Type of data item.</typeparam>
    public interface IItemsProvider<T>
    {
        /// <summary>
        /// Fetches the total number of items available.
        /// </summary>
        /// <returns></returns>
        int FetchCount();

        /// <summary>
        /// Fetch a range of items.
        /// </summary>
        /// <param name="startIndex">The start index.</param>
        /// <param name="count">Number of items to fetch.</param>
        /// <returns></returns>
        IList<T> FetchRange(int startIndex, int count);
    }
}
