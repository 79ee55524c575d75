/*
 * Mutable record of one process's id, name and memory counters, each held as an int. Every getter
 * is readonly, so reads on readonly instances need no defensive copy.
 */
using System.Management;

namespace RoomsHost.Common.Models
{
    public struct ProcessInfo
    {
        private int _pid;
        private string _name;
        private int _physicalMemory;
        private int _privateMemory;
        private int _peakPhysicalMemory;
        private int _pagedSystemMemory;
        private int _pagedMemory;
        private int _peakPagedMemory;

        public int PID
        {
            readonly get => _pid;
            set => _pid = value;
        }

        public string Name
        {
            readonly get => _name;
            set => _name = value;
        }

        public int PhysicalMemory
        {
            readonly get => _physicalMemory;
            set => _physicalMemory = value;
        }

        public int PrivateMemory
        {
            readonly get => _privateMemory;
            set => _privateMemory = value;
        }

        public int PeakPhysicalMemory
        {
            readonly get => _peakPhysicalMemory;
            set => _peakPhysicalMemory = value;
        }

        public int PagedSystemMemory
        {
            readonly get => _pagedSystemMemory;
            set => _pagedSystemMemory = value;
        }

        public int PagedMemory
        {
            readonly get => _pagedMemory;
            set => _pagedMemory = value;
        }

        public int PeakPagedMemory
        {
            readonly get => _peakPagedMemory;
            set => _peakPagedMemory = value;
        }

        /// <summary>
        /// Sets the id and every counter to -1 so unfilled values can be told from real zeros. Only
        /// an explicit new ProcessInfo() runs this; default(ProcessInfo) and array elements get
        /// zeros and a null Name.
        /// </summary>
        public ProcessInfo()
        {
            this._pid = -1;
            this._name = string.Empty;
            this._physicalMemory = -1;
            this._privateMemory = -1;
            this._peakPhysicalMemory = -1;
            this._pagedSystemMemory = -1;
            this._pagedMemory = -1;
            this._peakPagedMemory = -1;
        }
    }
}
