using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using global::System;
using global::System.Linq;
using global::System.Collections.Generic;

namespace DranoNex
{
/// <summary>
/// Logging contract. Configure it with setParameters, call init, then writeLog, and finish with
/// clean. Messages below the configured log level are dropped.
/// </summary>
public partial interface IHostLoggingManager
{
  /* @brief config log moudle parameters.
   * @param maxKeepSeconds The maximum length of retained logs, dynamically reused according to size and time.
   * @param maxTotalSize The maximum total size of log folder, dynamically reused according to size and time.
   * @param maxFileSize The maximum size of single log file, when the log is larger than this size, creat a new log file.
   * @param logLevel Log level, lower than this configuration will be ignored .
   */
  void setParameters(int maxKeepSeconds, int maxTotalSize, int maxFileSize, ELoggingType logLevel);
  /* @brief Initial log moudle.
   * @return Returns true if initial log moudle successfully, otherwise returns false.
   */
  [return: MarshalAs(UnmanagedType.U1)]
  bool init();
  /* @brief Clean log module resources.
   */
  void clean();
  /* @brief Write log with specific log level.
   * @param moudleName The name of the module will write logs, that help developers to distinguish from which module the log is written..
   * @param logType the log level of this log, will it will be ignored if it is not larger than logger's log level..
   * @param message The log content to be recorded.
   * @param fileName Name of the file which is calling this logging .
   * @param funcName Name of the function which is calling this logging .
   * @param lineNo Lineo f codes calling this logging .
   */
  void writeLog(string moudleName, ELoggingType logType, string message, string fileName, string funcName, int lineNo);
}
}
