/*
 * Acts as a shared gate in front of one RoomsLogHistory. It records file, function and line
 * entries unless the helper is disabled or the file name is listed, and returns the stored history
 * as text.
 */
namespace RoomsHost.Common.Helpers
{
    using RoomsHost.Common.Models;
    using System;
    using System.Collections.Generic;

    public class RoomsLogHistoryHelper
    {
        public static RoomsLogHistoryHelper Instance { get; } = new RoomsLogHistoryHelper();

        private readonly RoomsLogHistory _roomsLogHistory = new();
        private bool _isEnable = true;


        /// <summary>
        /// Entries match by exact, case-sensitive file name; the list is public and can change at
        /// run time.
        /// </summary>
        public List<string> BlackList = new List<string>()
        {
            "TrackingDataHandler.cs",
            "MixpanelClient.cs",
            "OptionInfo.cs",
            "RoomsTracking.cs"
        };

        public void Insert(string fileName, string funcName, int lineNo)
        {
            if (!_isEnable)
            {
                return;
            }

            if (BlackList.Contains(fileName))
            {
                return;
            }
            _roomsLogHistory.Insert(fileName, funcName, lineNo);
        }

        /// <summary>
        /// No member here turns recording back on.
        /// </summary>
        public void Disable()
        {
            _isEnable = false;
        }

        public string GetHistory()
        {
            return _roomsLogHistory.GetHistory();
        }
    }
}
