/*
 * Wraps the outcome of an operation with its data, error and failure kind, and logs that outcome
 * as soon as the object is built. Each constructor sets the state and then calls PrintLog with the
 * caller member, file and line captured where `new` was written, so log entries point at the code
 * that built the result. Building the object can itself throw. When allowError is false, a
 * failure, or a success with null data, is logged as an error and an exception is raised instead
 * of returning the object.
 */
using RoomsHost.Utils.Logger;
using System.Runtime.CompilerServices;

namespace RoomsHost.Utils.Extension
{
    public class CommonResult<T>
        where T : class
    {
        public T Data { get; private set; }
        public Exception Exception { get; private set; }
        public bool Success { get; private set; }

        /// <summary>
        /// Each of the three constructors overwrites this initial value, with NONE on success or
        /// with the failure kind passed in.
        /// </summary>
        public FileFailType ExceptionType { get; private set; } = FileFailType.Unkonwn;

        /// <summary>
        /// Success path. Data may be null, but PrintLog accepts that only when allowError is true
        /// and otherwise throws NullReferenceException.
        /// </summary>
        public CommonResult(string keyword, bool allowError, T result,
            [CallerMemberName] string? callerMemberName = null,
            [CallerFilePath] string? callerFilePath = null,
            [CallerLineNumber] int callerLineNumber = -1)
        {
            Data = result;
            Success = true;
            Exception = null;
            ExceptionType = FileFailType.NONE;

            PrintLog(keyword, allowError, callerMemberName, callerFilePath, callerLineNumber);
        }

        /// <summary>
        /// Failure without data: Data keeps its default of null, so the log line reports
        /// DataIsNull=True.
        /// </summary>
        public CommonResult(string keyword, bool allowError, Exception exception, FileFailType exceptionType,
            [CallerMemberName] string? callerMemberName = null,
            [CallerFilePath] string? callerFilePath = null,
            [CallerLineNumber] int callerLineNumber = -1)
        {
            Success = false;
            Exception = exception;
            ExceptionType = exceptionType;


            PrintLog(keyword, allowError, callerMemberName, callerFilePath, callerLineNumber);
        }
        /// <summary>
        /// Failure that still carries the value it was computed for, as FileUtil does with the path
        /// of a missing file.
        /// </summary>
        public CommonResult(string keyword, bool allowError, T result, Exception exception, FileFailType exceptionType,
            [CallerMemberName] string? callerMemberName = null,
            [CallerFilePath] string? callerFilePath = null,
            [CallerLineNumber] int callerLineNumber = -1)
        {
            Data = result;
            Success = false;
            Exception = exception;
            ExceptionType = exceptionType;

            PrintLog(keyword, allowError, callerMemberName, callerFilePath, callerLineNumber);
        }

        private void PrintLog(string keyword, bool allowError,
            string? callerMemberName,
            string? callerFilePath,
            int callerLineNumber)
        {
            string message = string.Empty;
            if (Success)
            {
                message = $"{keyword},DataType={typeof(T)},DataIsNull={Data == null},Success={Success}";
                if (Data == null && !allowError)
                {
                    Log.Instance.Error(message, callerMemberName, callerFilePath, callerLineNumber);
                    throw new NullReferenceException("Data is Null," + message);
                }
                else
                {
                    Log.Instance.Info(message, callerMemberName, callerFilePath, callerLineNumber);
                }
            }
            else
            {
                // Example: a missing file checked with allowFail false gives the keyword
                // "absolutePath=a.txt,allowFail=False" and a message ending
                // ",DataType=System.String,DataIsNull=False,Success=False,FailType=FileNotFound",
                // which becomes the text of the exception thrown below.
                message = $"{keyword},DataType={typeof(T)},DataIsNull={Data == null},Success={Success},FailType={ExceptionType}";
                if (allowError)
                {
                    Log.Instance.Warn(message, callerMemberName, callerFilePath, callerLineNumber);
                }
                else
                {
                    Log.Instance.Error(message, callerMemberName, callerFilePath, callerLineNumber);
                    throw new Exception(message);
                }
            }
        }
    }
}
