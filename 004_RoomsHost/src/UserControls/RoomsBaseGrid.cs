using RoomsHost.Utils.Logger;
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace RoomsHost.UserControls
{
    /// <summary>
    /// Grid whose log lines carry the instance key, like the other Rooms base classes.
    /// </summary>
    public class RoomsBaseGrid : Grid
    {
        public RoomsBaseGrid()
        {
            TypeName = GetType().Name;
            // Both are taken once at construction, so KeyWord reads the same for the object's
            // life, for example "RoomsBaseGrid<12345>".
            HashCode = GetHashCode();
        }

        public string TypeName { get; }

        public int HashCode { get; }

        public virtual string KeyWord => $"{TypeName}<{HashCode}>";

        /// <summary>
        /// The caller attributes are filled in at each call site, so the log names the caller of
        /// LogInfo; callers should not pass them.
        /// </summary>
        protected void LogInfo(string message,
            [CallerMemberName] string callerMemberName = null,
            [CallerFilePath] string callerFilePath = null,
            [CallerLineNumber] int callerLineNumber = -1)
        {
            Log.Instance.Info($"{KeyWord},{message}", callerMemberName, callerFilePath, callerLineNumber);
        }

        protected void LogInfo(string message, LogTransInfo logTransInfo,
            [CallerMemberName] string callerMemberName = null,
            [CallerFilePath] string callerFilePath = null,
            [CallerLineNumber] int callerLineNumber = -1)
        {
            Log.Instance.Info($"{KeyWord},{message}", logTransInfo, callerMemberName, callerFilePath, callerLineNumber);
        }
    }
}
