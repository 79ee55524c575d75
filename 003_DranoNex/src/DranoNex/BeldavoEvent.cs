/*
 * Holds one event record as plain settable properties: meeting id, UI action, name, level, owner
 * and display priority enums, message text and a string-to-string parameter map.
 */
using System;
using System.Collections.Generic;

namespace DranoNex
{
    // C# Specific Type
    public class BeldavoEvent
    {
        public string meetingId { get; set; }
        public BeldavoEventUiAction uiAction { get; set; }
        public BeldavoEventName name { get; set; }
        public BeldavoEventLevel level { get; set; }
        public string message { get; set; }
        public string reserved { get; set; }
        /// <summary>
        /// The only property declared nullable.
        /// </summary>
        public string? severTime { get; set; }
        public BeldavoEventDisplayPriority displayPriority { get; set; }
        public BeldavoEventOwner owner { get; set; }
        public Dictionary<string, string> eventPara { get; set; }
    }
}
