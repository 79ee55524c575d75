/*
 * Attaches a single name string to a property, read back through the Name field.
 */
using System;

namespace RoomsHost.Tracking
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class MixpanelNameAttribute : Attribute
    {
        public readonly string Name;

        public MixpanelNameAttribute(string name)
        {
            Name = name;
        }
    }
}
