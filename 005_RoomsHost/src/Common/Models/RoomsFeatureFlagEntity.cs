/*
 * Named boolean flag that starts false and raises OnValueChanged only when its value actually
 * changes.
 */
using RoomsHost.Utils.Logger;

using System;

namespace RoomsHost.Common.Models
{
    public class RoomsFeatureFlagEntity
    {
        public string Key { get; private set; }

        public bool Value { get; private set; }

        public event EventHandler<bool>? OnValueChanged;

        public RoomsFeatureFlagEntity(string key)
        {
            Key = key;
        }

        public bool SetValue(LogTransInfo logTransInfo, bool newValue)
        {
            var old = Value;
            // Setting the same value returns false without logging or raising the event, so
            // setting false on a new flag does nothing.
            if(Value == newValue)
            {
                return false;
            }

            Log.Instance.Info($"RoomsFeatureFlagService,Value Changed,{Key},{old}=>{newValue}");

            Value = newValue;

            // Raised after Value is updated and on the caller's thread, so handlers read the new
            // value.
            this.OnValueChanged?.Invoke(this, Value);

            return true;
        }
    }
}
