/*
 * Thread-safe trail of the last 15 call sites, each stored as "file::func:line". Insert appends
 * and drops the oldest entry, while GetHistory prints them newest first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RoomsHost.Common.Models
{
    public class RoomsLogHistory
    {
        private readonly object _lockObj = new object();

        private readonly List<string> _roomsLogList = [];

        private const int MaxCount = 15;
        public void Insert(string fileName, string funcName, int lineNo)
        {
            lock (_lockObj)
            {
                string log = $"{fileName}::{funcName}:{lineNo}";

                _roomsLogList.Add(log);

                // Trimming happens after adding: the 16th insert removes the first entry, keeping
                // exactly 15.
                if (this._roomsLogList.Count > MaxCount)
                {
                    _roomsLogList.RemoveAt(0);
                }
            }

        }

        public string GetHistory()
        {
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.Append($"\r\n:Last {MaxCount} Log Info\r\n");

            lock (_lockObj)
            {
                // Copies the list under the lock, then writes the entries in reverse, each
                // followed by a comma, for example "b.cs::G:2,a.cs::F:1,". With no entries, the
                // header is followed by "Null".
                var items = this._roomsLogList.ToList();

                if (items.Count == 0)
                {
                    stringBuilder.Append($"Null");
                    return stringBuilder.ToString();
                }

                for (int i = items.Count - 1; i >= 0; i--)
                {
                    var item = items[i];
                    stringBuilder.Append($"{item},");
                }
            }

            return stringBuilder.ToString();
        }
    }
}
