/*
 * Immutable bundle of a mock auto-test command with its host string and a key-value map. The map
 * is stored by reference, so later changes to it show through.
 */
using RoomsHost.Common.Enums;

using System.Collections.Generic;

namespace RoomsHost.Common.Models
{
    public struct MockAutoTestCommandEntity
    {
        public MockAutoTestCommandEntity(string host, Dictionary<string, string> values, MockAutoTestCommand command)
        {
            this.AutoTestCommand = command;
            this.Host = host;
            this.Values = values;
        }

        public MockAutoTestCommand AutoTestCommand { get;  }

        public string Host { get; } 

        public Dictionary<string, string> Values { get; }
    }
}
