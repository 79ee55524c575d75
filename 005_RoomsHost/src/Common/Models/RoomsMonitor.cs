/*
 * Immutable monitor description copied from a RoomsMonitorInfo, with an explicit empty state. The
 * info constructor marks the value non-empty, and the parameterless one builds the zero-filled
 * Empty value. Equals and GetHashCode use the same ten members, so equal monitors hash alike.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using DranoNex;

namespace RoomsHost.Common.Models
{
    public struct RoomsMonitor
    {
        public RoomsMonitor(RoomsMonitorInfo roomsMonitorInfo)
        {
            IsPrimary = roomsMonitorInfo.isPrimary;
            X = roomsMonitorInfo.x;
            Y = roomsMonitorInfo.y;
            Height = roomsMonitorInfo.height;
            Width = roomsMonitorInfo.width;
            MonitorName = roomsMonitorInfo.displayName;
            DpiValue = roomsMonitorInfo.dpiValue;
            // DeviceId comes from displayId and MonitorName from displayName.
            DeviceId = roomsMonitorInfo.displayId;
            IsTouchDisplay = roomsMonitorInfo.isTouchDisplay;

            // A real monitor never equals Empty, even when all its numbers are zero and its names
            // empty, because IsEmpty differs.
            IsEmpty = false;
        }

        public RoomsMonitor()
        {
            IsPrimary = false;
            X = 0;
            Y = 0;
            Height = 0;
            Width = 0;
            MonitorName = string.Empty;
            DpiValue = 0;
            DeviceId = string.Empty;
            IsTouchDisplay = false;

            // default(RoomsMonitor) skips this constructor, leaving IsEmpty false and the strings
            // null, so it does not equal Empty.
            IsEmpty = true;
        }

        /// <summary>
        /// Each read builds a new instance.
        /// </summary>
        public static RoomsMonitor Empty => new RoomsMonitor();

        public bool IsEmpty { get; }

        public string DeviceId { get; }

        public string MonitorName { get; }

        public bool IsPrimary { get; }

        public int X { get; }

        public int Y { get; }

        public int Width { get; }

        public int Height { get; }

        public int DpiValue { get; }

        public bool IsTouchDisplay { get; }

        public override string ToString()
        {
            return $"IsPrimary: {IsPrimary}, " +
                $"Height: {Height}, " +
                $"Width: {Width}, " +
                $"Y: {Y}, " +
                $"X: {X}, " +
                $"DeviceId: {DeviceId}, " +
                $"MonitorName: {MonitorName}, " +
                $"DpiValue: {DpiValue}" +
                $"IsTouchDisplay:{IsTouchDisplay}";
        }

        /// <summary>
        /// Compares field by field, using ordinal string equality; a null argument or one that is
        /// not a RoomsMonitor returns false.
        /// </summary>
        public override bool Equals([NotNullWhen(true)] object? obj)
        {
            if (obj is RoomsMonitor outValue)
            {
                return IsEmpty == outValue.IsEmpty
                    && DeviceId == outValue.DeviceId
                    && MonitorName == outValue.MonitorName
                    && IsPrimary == outValue.IsPrimary
                    && X == outValue.X
                    && Y == outValue.Y
                    && Width == outValue.Width
                    && Height == outValue.Height
                    && DpiValue == outValue.DpiValue
                    && IsTouchDisplay == outValue.IsTouchDisplay;
            }

            return false;
        }

        /// <summary>
        /// Adds the same members that Equals compares, which keeps the hash consistent with
        /// equality.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(IsEmpty);
            hashCode.Add(DeviceId);
            hashCode.Add(MonitorName);
            hashCode.Add(IsPrimary);
            hashCode.Add(X);
            hashCode.Add(Y);
            hashCode.Add(Width);
            hashCode.Add(Height);
            hashCode.Add(DpiValue);
            hashCode.Add(IsTouchDisplay);
            return hashCode.ToHashCode();
        }
    }
}
