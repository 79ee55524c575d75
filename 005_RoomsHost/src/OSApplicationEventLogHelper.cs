/*
 * Captures process identity and command-line options at startup and writes tagged entries to the
 * Windows Application event log. Init should run first: it fills the process id, user name,
 * version and parent process name that each entry embeds. It also parses "--key=value" arguments
 * into StartFrom, IsTopMost and IsDebugMode. Init records its steps in a list rather than logging
 * them, and PrintInitProcessLog later replays them through Log.Instance. LogError, LogInfo and
 * LogWarn differ only in the entry type they pass on.
 */
using RoomsHost.Utils.Logger;
using RoomsHost.Common.Helpers;
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Collections.Generic;
namespace RoomsHost
{
    public class OSApplicationEventLogHelper
    {
        /// <summary>
        /// Init only appends to this list and PrintInitProcessLog only reads it, so calling Init
        /// twice leaves both sets of lines to be printed.
        /// </summary>
        private static List<string> _initProcessLog;
        public static string ParentProcessName { get; private set; } = "None";
        public static string StartFrom { get; private set; } = "UnSet";
        public static bool IsTopMost { get; private set; } = true;
        public static bool IsDebugMode { get; private set; } = false;
        /// <summary>
        /// These keep their defaults until Init runs, so entries written before that carry 0 and
        /// empty strings.
        /// </summary>
        static int _processId = 0;
        static string _appVersion = string.Empty;
        static string _userName = string.Empty;

        static OSApplicationEventLogHelper()
        {
            _initProcessLog = new List<string>();
        }

        private static void LogMessage(string msg, EventLogEntryType logEntryType, OSApplicationEventLogType actionType)
        {
            // Any exception from building or writing the entry is sent to the app logger instead
            // of the caller. If Log.Instance is null, the failure leaves no trace.
            try
            {
                var dwmProcessId = ProscessHelper.DwmProcess?.Id ?? 0;
                // Each field is wrapped in a tag named after it. DwmProcessId falls back to 0 when
                // ProscessHelper.DwmProcess is null.
                string log = "RoomsHost_OSApplicationEventLog\n" +
                          $"<UserName>{_userName}</UserName>\n" +
                          $"<UTCDateTime>{DateTime.UtcNow}</UTCDateTime>\n" +
                          $"<LocalDateTime>{DateTime.Now}</LocalDateTime>\n" +
                          $"<AppVersion>{_appVersion}</AppVersion>\n" +
                          $"<ProcessId>{_processId}</ProcessId>\n" +
                          $"<StartFrom>{StartFrom}</StartFrom>\n" +
                          $"<ParentProcessName>{ParentProcessName}</ParentProcessName>\n" +
                          $"<DwmProcessId>{dwmProcessId}</DwmProcessId>\n" +
                          $"<ActionType>{actionType}</ActionType>\n" +
                          $"<Message>{msg}</Message>";
                EventLog.WriteEntry("Application", log, logEntryType);
            }
            catch (Exception ex)
            {
                Log.Instance?.Error($"Error,Message={msg},EventLogEntryType={logEntryType},Exception:{ex}");
            }
        }

        public static void Init(string[] args,string appVersion)
        {
            _processId = Process.GetCurrentProcess().Id;
            _userName = Environment.UserName;
            _appVersion = appVersion;
            ParentProcessName = ProscessHelper.GetParentProcessName();
            // Key and value must both be ASCII letters, so "--topMost=0" or "--start-from=x" fail
            // to match and are only recorded in the trace. The match is not anchored:
            // "x--debugMode=true1" still yields key debugMode and value true.
            string pattern = @"--([a-zA-Z]+)=([a-zA-Z]+)"; // Regex to match the pattern "--key=value"
            for (int i = 0; i < args.Length; i++)
            {
                var arg = args[i].Trim();
                if(string.IsNullOrEmpty(arg))
                {
                    _initProcessLog.Add($"Index={i},IsNullOrEmpty");
                    continue;
                }
                _initProcessLog.Add($"Index={i},{arg}");
                Match match = Regex.Match(arg, pattern);
                if (match.Success)
                {
                    string key = match.Groups[1].Value; // Key is in the first capture group
                    string value = match.Groups[2].Value; // Value is in the second capture group

                    if (key.Equals("startFrom", StringComparison.OrdinalIgnoreCase))
                    {
                        StartFrom = value;
                        _initProcessLog.Add($"Set StartFrom={StartFrom}");
                    }
                    else if (key.Equals("topMost", StringComparison.OrdinalIgnoreCase))
                    {
                        // Any value other than "false", in any case, turns this on, so
                        // "--topMost=no" gives true. debugMode below follows the same rule.
                        IsTopMost = !value.Equals("false", StringComparison.OrdinalIgnoreCase);
                        _initProcessLog.Add($"Set IsTopMost={IsTopMost}");
                    }
                    else if (key.Equals("debugMode", StringComparison.OrdinalIgnoreCase))
                    {
                        IsDebugMode = !value.Equals("false", StringComparison.OrdinalIgnoreCase);
                        _initProcessLog.Add($"Set IsDebugMode={IsDebugMode}");
                    }
                }
            }
            _initProcessLog.Add($"Process Config,StartFrom={StartFrom},IsTopMost={IsTopMost},IsDebugMode={IsDebugMode}");

        }
        /// <summary>
        /// Copies the caller's LogTransInfo once and writes each buffered line at Info level.
        /// Nothing is written while Log.Instance is null.
        /// </summary>
        public static void PrintInitProcessLog(LogTransInfo logTransInfo)
        {
            LogTransInfo logTransInfoTmp = new LogTransInfo(logTransInfo);

            foreach (var log in _initProcessLog)
            {
                Log.Instance?.Info(log, logTransInfoTmp);
            }
        }
        public static void LogError(string message, OSApplicationEventLogType actionType)
        {
            LogMessage(message, EventLogEntryType.Error, actionType);
        }

        public static void LogInfo(string message, OSApplicationEventLogType actionType)
        {
            LogMessage(message, EventLogEntryType.Information, actionType);
        }

        public static void LogWarn(string message, OSApplicationEventLogType actionType)
        {
            LogMessage(message, EventLogEntryType.Warning, actionType);
        }
    }
}
