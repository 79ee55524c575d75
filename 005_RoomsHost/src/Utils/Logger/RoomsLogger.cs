/*
 * Forwards log calls from this program to an external logging manager and keeps that manager's
 * retention and size limits in a small key=value file. The constructor builds a LogConfig from a
 * directory path, creates the manager, loads the file and passes the limits to the manager, and
 * only then calls init, so the manager starts with the loaded values. Each Error, Info, Warn and
 * Debug overload captures the caller through compiler attributes, shortens the path with
 * Log.GetCallerFileName and goes through WriteLog. WriteLog maps the level, records the call site
 * in RoomsLogHistoryHelper and writes to the manager.
 */
using RoomsHost.Common.Helpers;
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace RoomsHost.Utils.Logger
{
    /// <summary>
    /// C++ Rooms logging 모듈을 호출한는 Wrapper class
    /// </summary>
    public class RoomsLogger : ILogger, IDisposable
    {
        /// <summary>
        /// Created once in the constructor; every write and Dispose go through this instance.
        /// </summary>
        private readonly DranoNex.IHostLoggingManager _hostLoggingManager;
        
        /// <summary>
        /// configPath is a directory, and LogConfig appends the file name to it. LogConfig must be
        /// assigned before ConfigLogger runs, because ConfigLogger reads it.
        /// </summary>
        public RoomsLogger(string configPath)
        {
            this.LogConfig = new LogConfig(configPath);
            _hostLoggingManager = DranoNex.IHostLoggingManager.createInstance();
            ConfigLogger();
            // Runs after setParameters in ConfigLogger, so the manager is initialised with the
            // limits read from the file.
            _hostLoggingManager.init();
            
        }

        public const string MODULE_NAME = "RoomsLogger";
        
        public void Dispose()
        {
            _hostLoggingManager?.clean();
        }

        public LogConfig LogConfig { get; }


        /// <summary>
        /// The manager received its limits only once, in ConfigLogger. This call changes the
        /// LogConfig values and rewrites the file.
        /// </summary>
        public void SaveConfig(int maxKeepSeconds, int maxTotalSize, int maxFileSize)
        {
            LogConfig.SaveConfig(maxKeepSeconds, maxTotalSize, maxFileSize);
        }

        
        /// <summary>
        /// Log 보관일 (seconds)
        /// </summary>
        public int MaxKeepSeconds
        {
            get { return LogConfig.MaxKeepSeconds; }
        }

        /// <summary>
        /// Log Directory의 최대 접근 Size (Mbyte)
        /// </summary>
        public int MaxTotalSize
        {
            get { return LogConfig.MaxTotalSize; }
        }

        /// <summary>
        ///　Log 파일 1개의 최대 Size (byte)
        /// </summary>
        public int MaxFileSize
        {
            get { return LogConfig.MaxFileSize; }
        }

        /// <summary>
        /// Error, Warn and Info map to their native counterparts. Service and any other enum value
        /// map to Service.
        /// </summary>
        public void WriteLog(string moudleName, LoggingType loggingType, string message, LogTransInfo? logTransInfo, string? callerMemberName, string? callerFileName, int callerLineNumber)
        {
            DranoNex.ELoggingType type = loggingType switch
            {
                LoggingType.Error => DranoNex.ELoggingType.Error,
                LoggingType.Warn => DranoNex.ELoggingType.Warn,
                LoggingType.Info => DranoNex.ELoggingType.Info,
                LoggingType.Service => DranoNex.ELoggingType.Service,
                _ => DranoNex.ELoggingType.Service,
            };

            if(logTransInfo is not null)
            {
                // With TransInfo "abc" and callerFileName "Foo.cs", the result is "|<abc>|Foo.cs".
                // Both the history entry and the native log receive this prefixed name.
                callerFileName = $"|<{logTransInfo?.TransInfo}>|" + callerFileName;
            }
            // Simple 로그 수집 기능 구현
            RoomsLogHistoryHelper.Instance.Insert(callerFileName, callerMemberName, callerLineNumber);
            // The history helper is called first and gets only the call site, never the message.
            _hostLoggingManager.writeLog(moudleName, type, message, callerFileName, callerMemberName, callerLineNumber);
        }

        #region Error Func

        public void Error(string message, [CallerMemberName] string? callerMemberName = null, [CallerFilePath] string? callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1)
        {
            WriteLog(MODULE_NAME, LoggingType.Error, message, default, callerMemberName, Log.GetCallerFileName(callerFilePath), callerLineNumber);
        }
        public void Error(string message, LogTransInfo logTransInfo, [CallerMemberName] string? callerMemberName = null, [CallerFilePath] string? callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1)
        {
            WriteLog(MODULE_NAME, LoggingType.Error, message, logTransInfo, callerMemberName, Log.GetCallerFileName(callerFilePath), callerLineNumber);
        }

        #endregion

        #region Info Func

        public void Info(string message, [CallerMemberName] string? callerMemberName = null, [CallerFilePath] string? callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1)
        {
            // Both Info overloads write at the Service level, not at the Info level.
            WriteLog(MODULE_NAME, LoggingType.Service, message, default, callerMemberName, Log.GetCallerFileName(callerFilePath), callerLineNumber);
        }

        public void Debug(string message, LogTransInfo logTransInfo = default, [CallerMemberName] string? callerMemberName = null, [CallerFilePath] string? callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1)
        {
            // In release mode Debug returns here, so nothing reaches the history helper or the
            // manager.
            if(Global.IsReleaseMode)
            {
                return;
            }

            WriteLog(MODULE_NAME, LoggingType.Service, message, logTransInfo, callerMemberName, Log.GetCallerFileName(callerFilePath), callerLineNumber);
        }

        public void Info(string message, LogTransInfo logTransInfo, [CallerMemberName] string? callerMemberName = null, [CallerFilePath] string? callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1)
        {
            WriteLog(MODULE_NAME, LoggingType.Service, message, logTransInfo, callerMemberName, Log.GetCallerFileName(callerFilePath), callerLineNumber);
        }

        #endregion

        #region Warn Func

        public void Warn(string message, [CallerMemberName] string? callerMemberName = null, [CallerFilePath] string? callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1)
        {
            WriteLog(MODULE_NAME, LoggingType.Warn, message, default, callerMemberName, Log.GetCallerFileName(callerFilePath), callerLineNumber);
        }

        public void Warn(string message, LogTransInfo logTransInfo, [CallerMemberName] string? callerMemberName = null, [CallerFilePath] string? callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1)
        {
            WriteLog(MODULE_NAME, LoggingType.Warn, message, logTransInfo, callerMemberName, Log.GetCallerFileName(callerFilePath), callerLineNumber);
        }
        #endregion


        /// <summary>
        /// LoadConfig overwrites the defaults with the file values, then the four values go to the
        /// manager. LogLevel comes from the constructor or from SetLogLevel, never from the file.
        /// </summary>
        private void ConfigLogger()
        {
            if (_hostLoggingManager != null && LogConfig != null)
            {
                LogConfig.LoadConfig();
                _hostLoggingManager.setParameters(LogConfig.MaxKeepSeconds, LogConfig.MaxTotalSize, LogConfig.MaxFileSize, LogConfig.LogLevel);
            }
        }
    }
    /// <summary>
    /// Holds the log limits with built-in defaults. LoadConfig can override them from
    /// rooms_log.config, and Save writes them back.
    /// </summary>
    public class LogConfig
    {
        private readonly string _configPath;

        private const string LOG_CONFIG_FILE = "rooms_log.config";

        /// <summary>
        /// Starts at Info. The constructor switches it to Service for production builds. The file
        /// is never used to set it.
        /// </summary>
        public DranoNex.ELoggingType LogLevel { get; set; } = DranoNex.ELoggingType.Info;
        
        /// <summary>
        /// 15 days × 86,400 seconds per day = 1,296,000.
        /// </summary>
        public const int MAX_KEEP_SECONDS_DEFALUT_VALUE = 1296000;    // 15 days
        public int MaxKeepSeconds { get; set; } = MAX_KEEP_SECONDS_DEFALUT_VALUE;

        public const int MAX_TOTAL_SIZE_DEFALUT_VALUE = 1024;
        public int MaxTotalSize { get; set; } = MAX_TOTAL_SIZE_DEFALUT_VALUE; 
        public const int MAX_FILE_SIZE_DEFALUT_VALUE = 50000000;
        public int MaxFileSize { get; set; } = MAX_FILE_SIZE_DEFALUT_VALUE;    // 50MByte

        public LogConfig(string documentPath)
        {
            // For a documentPath of "logs", the file becomes "logs\rooms_log.config".
            _configPath = Path.Combine(documentPath, LOG_CONFIG_FILE);
            if(Global.IsProductionBuild)
            {
                LogLevel = DranoNex.ELoggingType.Service;
            }
        }

        public void SetLogLevel(DranoNex.ELoggingType logLevel)
        {
            LogLevel = logLevel;
        }

        /// <summary>
        /// A missing file leaves the current values unchanged. Each line is split on '=', and a
        /// line with no '=' or with more than one is ignored. Keys must match exactly after
        /// trimming, so "MaxFileSize = 2000" sets 2000. A later duplicate line wins. Any exception,
        /// such as a value int.Parse cannot read, ends the loop silently, and values parsed before
        /// it are kept.
        /// </summary>
        public void LoadConfig()
        {
            try
            {
                if (File.Exists(_configPath))
                {
                    var lines = File.ReadAllLines(_configPath);

                    foreach (var line in lines)
                    {
                        var parts = line.Split('=');

                        if (parts.Length == 2)
                        {
                            var key = parts[0].Trim();
                            var value = parts[1].Trim();

                            switch (key)
                            {
                                // The LogLevel key is recognised but its value is ignored.
                                case "LogLevel":
                                    break;
                                case "MaxKeepSeconds":
                                    MaxKeepSeconds = int.Parse(value);
                                    break;
                                case "MaxTotalSize":
                                    MaxTotalSize = int.Parse(value);
                                    break;
                                case "MaxFileSize":
                                    MaxFileSize = int.Parse(value);
                                    break;
                                default:
                                    break;

                            }
                        }
                    }
                }

            }
            catch (Exception)
            {
            }
        }

        public void SaveConfig(int maxKeepSeconds, int maxTotalSize, int maxFileSize)
        {
            // The request is logged before the values change; Save then rewrites the file with all
            // three.
            Log.Instance.Info($"[LogConfig] SaveConfig maxKeepSeconds:{maxKeepSeconds}, maxTotalSize:{maxTotalSize}, maxFileSize:{maxFileSize}");
            MaxKeepSeconds = maxKeepSeconds;
            MaxTotalSize = maxTotalSize;
            MaxFileSize = maxFileSize;
            Save();
        }

        public void Save()
        {
            try
            {
                // The StreamWriter replaces the file's contents with three lines. LogLevel is not
                // written.
                using (var writer = new StreamWriter(_configPath))
                {
                    writer.WriteLine($"MaxKeepSeconds={MaxKeepSeconds}");
                    writer.WriteLine($"MaxTotalSize={MaxTotalSize}");
                    writer.WriteLine($"MaxFileSize={MaxFileSize}");
                }
            }
            catch(Exception ex)
            {
                Log.Instance?.Error(ex.ToString());
            }
            
            // This line runs whether or not the write succeeded.
            Log.Instance.Info("[LogConfig] Saved!");
        }
    }
}
