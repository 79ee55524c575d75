/*
 * Gathers process and machine memory figures into readable text for diagnostics. CollectSystemInfo
 * is the main entry point. It reads the frame-rate monitor and the GPU text, queries WMI for
 * machine-wide memory, and then formats one fixed-width row per process for the current process,
 * the first dwm process and two top-five lists. Every row goes through GetPocessInfo and one
 * shared format string. GetPocessString gives a one-line variant for a single process.
 * GetParentProcessName walks a Toolhelp process snapshot through P/Invoke to find the parent's ID
 * and then resolves its name; memory values everywhere are bytes divided by 1024 twice, so they
 * are whole megabytes.
 */
using RoomsHost.Common.Models;
using RoomsHost.Common.Provider;
using RoomsHost.Utils.Logger;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace RoomsHost.Common.Helpers
{
    public class ProscessHelper
    {
        /// <summary>
        /// Failure value of CreateToolhelp32Snapshot; it is checked alongside IntPtr.Zero before
        /// the handle is used.
        /// </summary>
        private static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
        /// <summary>
        /// Snapshot flag that asks for the process list; with this flag the process ID argument is
        /// not used, so 0 is passed.
        /// </summary>
        private const uint TH32CS_SNAPPROCESS = 0x00000002;

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern IntPtr CreateToolhelp32Snapshot(uint dwFlags, uint th32ProcessID);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool Process32First(IntPtr hSnapshot, ref PROCESSENTRY32 lppe);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool Process32Next(IntPtr hSnapshot, ref PROCESSENTRY32 lppe);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// Managed mirror of the native process entry. Field order, field types and the fixed-size
        /// name buffer must match the native layout, because Process32First and Process32Next fill
        /// this struct in place.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        struct PROCESSENTRY32
        {
            /// <summary>
            /// Must hold the struct's marshalled size before the first enumeration call, as
            /// GetParentProcessId sets it.
            /// </summary>
            public uint dwSize;
            public uint cntUsage;
            public uint th32ProcessID;
            public IntPtr th32DefaultHeapID;
            public uint th32ModuleID;
            public uint cntThreads;
            /// <summary>
            /// The only field read here: the parent ID returned for the matching entry.
            /// </summary>
            public uint th32ParentProcessID;
            public int pcPriClassBase;
            public uint dwFlags;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szExeFile;
        }

        /// <summary>
        /// Each access returns a new Process object rather than a cached one.
        /// </summary>
        public static Process CurrentProcess => Process.GetCurrentProcess();

        /// <summary>
        /// Looks up processes named dwm on every access and returns the first one found, or null
        /// when none is running.
        /// </summary>
        public static Process? DwmProcess
        {
            get
            {
                var dwmprocess = Process.GetProcessesByName("dwm");
                if (dwmprocess.Length > 0)
                {
                    return dwmprocess[0];
                }
                return null;
            }
        }

        /// <summary>
        /// Sorts every running process in descending order, by working set when the flag is true or
        /// by paged memory size when it is false. It keeps at most five and converts each one
        /// through GetPocessInfo, so fewer than five processes yields a shorter list.
        /// </summary>
        private static List<ProcessInfo> GetTop5ByMemory(bool orderByWorkingSet64)
        {
            var processes = Process.GetProcesses()
                             .OrderByDescending(p => orderByWorkingSet64 ? p.WorkingSet64 : p.PagedMemorySize64)
                            .Take(5).ToList();

            var list = new List<ProcessInfo>();
            for (int i = 0; i < processes.Count; i++)
            {
                list.Add(GetPocessInfo(processes[i]));
            }
            return list;
        }


        /// <summary>
        /// Builds the report as lines in a fixed order: FPS line, GPU text (an empty string when
        /// null), title, memory summary, table header, current process, dwm if present, both
        /// top-five sections, and a footer. The stopwatch starts before all of this, so the
        /// footer's cost includes the WMI query and both full process scans.
        /// </summary>
        public static List<string> CollectSystemInfo()
        {
            var list = new List<string>();
            var processInfo = new ProcessInfo();
            var sw = Stopwatch.StartNew();
            var averFps = RoomsMoniter.Instance.AverageFps;
            list.Add($"Rooms AverageFps={averFps},Updated {RoomsMoniter.Instance.UpdatedUtcTimeStamp}");
            list.Add(NativeProviderCenter.DeviceInfoProvider.GetGpuInfo() ?? "");

            var title = $"======================CollectSystemInfo(MB) UTC {DateTimeUtil.GetNowUtcTimeStamp()}======================";
            list.Add(title);
            list.Add(QuerySystemMemoryInfo());

            // One format string serves the header and every row, so the columns line up. Each
            // width is a minimum, so a longer value pushes the later columns to the right.
            var headerLine = "{0,-10} {1,-18} {2,-17} {3,-21} {4,-21} {5,-15} {6,-18}  {7,-20}";
            var tablehead = string.Format(headerLine, "PID", "PhysicalMemory", "PrivateMemory", "PeakPhysicalMemory", "PagedSystemMemory", "PagedMemory", "PeakPagedMemory", "Name");
            list.Add(tablehead);
            processInfo = GetPocessInfo(CurrentProcess);
            list.Add(GetTableBodyByProcessInfo(headerLine, processInfo));
            var dwm = DwmProcess;
            if (dwm != null)
            {
                processInfo = GetPocessInfo(dwm);
                list.Add(GetTableBodyByProcessInfo(headerLine, processInfo));
            }
            // A process can appear both in the rows above and here, and also in both top-five
            // lists.
            list.Add("********Top 5 Process By Physical Memory********");
            var memList = GetTop5ByMemory(true);
            for (int i = 0; i < memList.Count; i++)
            {
                list.Add(GetTableBodyByProcessInfo(headerLine, memList[i]));
            }
            list.Add("********Top 5 Process By Paged Memory********");
            var pageList = GetTop5ByMemory(false);
            for (int i = 0; i < pageList.Count; i++)
            {
                list.Add(GetTableBodyByProcessInfo(headerLine, pageList[i]));
            }

            sw.Stop();
            var foot = $"======================Cost {sw.ElapsedMilliseconds}ms======================";
            list.Add(foot);
            return list;
        }

        /// <summary>
        /// Fills the shared column layout with one ProcessInfo, in the same order as the header
        /// labels.
        /// </summary>
        private static string GetTableBodyByProcessInfo(string headerLine, ProcessInfo processInfo)
        {
            return string.Format(headerLine, processInfo.PID, processInfo.PhysicalMemory, processInfo.PrivateMemory, processInfo.PeakPhysicalMemory
                , processInfo.PagedSystemMemory, processInfo.PagedMemory, processInfo.PeakPagedMemory, processInfo.Name);
        }

        /// <summary>
        /// Copies the ID, the name and six memory figures into a new ProcessInfo, turning bytes
        /// into whole megabytes by integer division: 1,572,864 bytes becomes 1. If reading a
        /// property throws, for example because the process has exited, the fields filled so far
        /// are kept and the rest stay at their defaults.
        /// </summary>
        public static ProcessInfo GetPocessInfo(Process process)
        {
            var processInfo = new ProcessInfo();
            try
            {
                processInfo.PID = process.Id;
                processInfo.Name = process.ProcessName;
                processInfo.PhysicalMemory = (int)(process.WorkingSet64 / 1024 / 1024);
                processInfo.PrivateMemory = (int)(process.PrivateMemorySize64 / 1024 / 1024);
                processInfo.PagedSystemMemory = (int)(process.PagedSystemMemorySize64 / 1024 / 1024);
                processInfo.PagedMemory = (int)(process.PagedMemorySize64 / 1024 / 1024);
                processInfo.PeakPagedMemory = (int)(process.PeakPagedMemorySize64 / 1024 / 1024);
                processInfo.PeakPhysicalMemory = (int)(process.PeakWorkingSet64 / 1024 / 1024);
            }
            catch (Exception)
            {
                return processInfo;
            }
            return processInfo;
        }

        /// <summary>
        /// Gives the same figures as GetPocessInfo on one comma-separated line. On an exception the
        /// error message is appended to the text already built, so a partial line plus the error is
        /// returned.
        /// </summary>
        public static string GetPocessString(Process process)
        {
            var sb = new StringBuilder();
            try
            {
                sb.Append($"ID={process.Id},Name={process.ProcessName}");
                sb.Append($",Physical Memory={process.WorkingSet64 / 1024 / 1024}");
                sb.Append($",Private Memory={process.PrivateMemorySize64 / 1024 / 1024}");
                sb.Append($",Paged System Memory={process.PagedSystemMemorySize64 / 1024 / 1024}");
                sb.Append($",Paged Memory Size ={process.PagedMemorySize64 / 1024 / 1024}");
                sb.Append($",Peak Paged Memory={process.PeakPagedMemorySize64 / 1024 / 1024}");
                sb.Append($",Peak Physical Memory={process.PeakWorkingSet64 / 1024 / 1024}");
                return sb.ToString();
            }
            catch (Exception ex)
            {
                sb.Append($"GetPocessInfo Error {ex.Message}");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads machine-wide totals from WMI's Win32_OperatingSystem class, which reports
        /// kilobytes, so dividing by 1024 gives megabytes: 16,777,216 KB shows as 16384. It returns
        /// a placeholder when no row comes back and returns the error message when the query or a
        /// cast fails.
        /// </summary>
        private static string QuerySystemMemoryInfo()
        {
            try
            {
                using var searcher = new System.Management.ManagementObjectSearcher("SELECT TotalVisibleMemorySize, FreePhysicalMemory, TotalVirtualMemorySize, FreeVirtualMemory FROM Win32_OperatingSystem");
                var queryObj = searcher.Get().Cast<System.Management.ManagementObject>().FirstOrDefault();
                if (queryObj == null)
                {
                    return "Get SystemInfo:Null";
                }

                var physicalMemory = (ulong)queryObj["TotalVisibleMemorySize"] / 1024;
                var availablePhysicalMemory = (ulong)queryObj["FreePhysicalMemory"] / 1024;
                var virtualMemory = (ulong)queryObj["TotalVirtualMemorySize"] / 1024;
                var availableVirtualMemory = (ulong)queryObj["FreeVirtualMemory"] / 1024;

                ulong usedPhysicalMemory = physicalMemory - availablePhysicalMemory;
                ulong usedVirtualmemory = virtualMemory - availableVirtualMemory;

                // Virtual memory is printed only when its total exceeds physical memory; otherwise
                // the text reads Disabled.
                var virtualMemoryInfo = virtualMemory > physicalMemory ? $"{usedVirtualmemory}/{virtualMemory}" : "Disabled";
                return ($"PhysicalMemory: {usedPhysicalMemory}/{physicalMemory}, VirtualMemory: {virtualMemoryInfo}");
            }
            catch (Exception ex)
            {
                return "Get SystemInfo Error: " + ex.Message;
            }
        }

        /// <summary>
        /// Get the name of the main parent process of the current running process
        /// </summary>
        /// <returns></returns>
        public static string GetParentProcessName()
        {
            // Returns the parent as its name followed by its ID in parentheses. A non-positive ID
            // gives None, and so does any exception, such as GetProcessById throwing because the
            // parent has already exited.
            try
            {
                var pid = GetParentProcessId(CurrentProcess.Id);
                if (pid <= 0)
                {
                    return "None";
                }
                var parentProcess = Process.GetProcessById(pid);
                if (parentProcess == null)
                {
                    return "None";
                }
                return $"{parentProcess.ProcessName}({pid})";
            }
            catch
            {
                return "None";
            }
        }

        /// <summary>
        /// Takes a snapshot of all processes and walks it entry by entry until it finds the entry
        /// with the given ID, then returns that entry's parent ID. Returns 0 when the snapshot
        /// cannot be created or no entry matches; the handle is closed on both the found and the
        /// not-found path.
        /// </summary>
        private static int GetParentProcessId(int pid)
        {
            IntPtr hSnapshot = CreateToolhelp32Snapshot(TH32CS_SNAPPROCESS, 0);
            if (hSnapshot == IntPtr.Zero || hSnapshot == INVALID_HANDLE_VALUE)
            {
                return 0;
            }

            PROCESSENTRY32 pe32 = new PROCESSENTRY32();
            // The enumeration calls need dwSize set to the structure size before the first call,
            // or Process32First fails.
            pe32.dwSize = (uint)Marshal.SizeOf(typeof(PROCESSENTRY32));

            if (Process32First(hSnapshot, ref pe32))
            {
                do
                {
                    if (pe32.th32ProcessID == pid)
                    {
                        CloseHandle(hSnapshot);
                        return (int)pe32.th32ParentProcessID;
                    }
                }
                while (Process32Next(hSnapshot, ref pe32));
            }

            CloseHandle(hSnapshot);
            return 0;
        }
    }
}
