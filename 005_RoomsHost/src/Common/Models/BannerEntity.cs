/*
 * Snapshot of a RoomsUiEvent taken for a banner: the constructor copies the event's fields, stamps
 * the receive time and derives visibility from the hidden flag, and ToString renders the result
 * for logs.
 */
using DranoNex;

using RoomsHost.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RoomsHost.Common.Models
{
    public struct BannerEntity
    {
        public int DurationMs { get; }

        public Dictionary<string, string> Parameters { get; }

        public string Name { get; }

        public UiEventDisplayPriority DisplayPriority { get; }

        public UiEventLevel Level { get; }

        public UiEventType Type { get; }

        public DateTime EventRevicedUtcTime { get; }

        public bool IsHiddenBySource { get; }

        /// <summary>
        /// Starts as the inverse of IsHiddenBySource and stays settable, so later visibility
        /// calculations can change it while the source flag keeps its original value.
        /// </summary>
        public bool IsVisibleByCalculated { get;  set; }

        public BannerSenderType BannerSender { get; set; }

        public BannerEntity(BannerSenderType bannerSender, RoomsUiEvent roomsUiEvent, bool isHidden)
        {
            this.BannerSender = bannerSender;
            this.DurationMs = roomsUiEvent.durationMs;
            this.Parameters = roomsUiEvent.parameters;
            this.Name = roomsUiEvent.name;
            this.DisplayPriority = roomsUiEvent.displayPriority;
            this.Level = roomsUiEvent.level;
            this.Type = roomsUiEvent.type;
            // Receive time is taken when this struct is built, not read from the event.
            this.EventRevicedUtcTime = DateTime.UtcNow;
            this.IsHiddenBySource = isHidden;
            this.IsVisibleByCalculated = !isHidden;
        }

        public override string ToString()
        {
            // Each pair becomes "key:value," with the value passed through
            // SensitiveDesensitization; a null Parameters yields an empty string, giving
            // "Parameters=()".
            var parameterStr = string.Join("", this.Parameters?.Select(x => $"{x.Key}:{x.Value.SensitiveDesensitization()}," ) ?? []);

            return $"Name={this.Name},BannerSender={this.BannerSender},DurationMs={this.DurationMs},Level={this.Level},Type={this.Type},IsHiddenBySource={this.IsHiddenBySource},Parameters=({parameterStr})";
        }
    }
}
