/*
 * Shared base for floating controls that own one content control of type TContent and are tied to
 * an owner element. The constructor builds the content on the owner's dispatcher thread and
 * registers the instance with RoomsLifecycleDebugManager; the finalizer removes it again.
 * BindDisplayInfo updates the device ID, display index and primary-window flag before calling the
 * OnBindDisplayInfo hook, so overrides already see the new values. Every log line is prefixed with
 * KeyWord, which combines type name, hash code, display index and primary flag.
 */
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Manager;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace RoomsHost.UserControls.Floating
{
    public abstract class FloatingControlBase<TContainer, TContent> 
        where TContainer: System.Windows.FrameworkElement
        where TContent : FloatingContent, new()
    {
        /// <summary>
        /// Created once in the constructor and kept for the life of this object; derived classes
        /// reuse this same instance.
        /// </summary>
        protected TContent content;
        public readonly int HashCode;

        #region Properties
        /// <summary>
        /// 父窗口
        /// </summary>
        protected TContainer OwnerWindow { get; }

        /// <summary>
        /// 显示索引
        /// </summary>
        public int DisplayIndex { get; private set; } = 9;

        /// <summary>
        /// 自身关键词
        /// </summary>
        public string KeyWord => $"{TypeName}<{HashCode}>-{DisplayIndex}_{IsPrimaryWindow}";

        /// <summary>
        /// 是否是主窗口
        /// </summary>
        public bool IsPrimaryWindow { get; private set; }

        /// <summary>
        /// 设备ID
        /// </summary>
        public string DeviceId { get; protected set; } = string.Empty;

        public readonly string TypeName = string.Empty;
        #endregion

        public FloatingControlBase(TContainer window)
        {
            OwnerWindow = window;
            // Invoke runs synchronously, so content is set before the constructor continues.
            // Creating it on the owner's dispatcher gives the WPF control the owner's thread
            // affinity, even when this object is constructed from another thread.
            OwnerWindow.Dispatcher.Invoke(() =>
            {
                content = new TContent();
            });

            // TypeName and HashCode must be assigned before the first log call, because KeyWord
            // reads them; logging earlier would print an empty name and 0.
            TypeName = GetType().Name;
            HashCode = GetHashCode();
            LogWarn($"[RoomsLifecycleMonitor] Constructor");
            RoomsLifecycleDebugManager.Insert(TypeName, HashCode);
        }

        ~FloatingControlBase()
        {
            LogWarn($"[RoomsLifecycleMonitor] Destruction");
            RoomsLifecycleDebugManager.Remove(HashCode);
        }

        protected virtual void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
        }

        public void BindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
            LogInfo("Start");

            UpdateDeviceId(deviceId);
            OnBindDisplayInfo(logTransInfo, deviceId);

            LogInfo("End");
        }

        public abstract void Show([CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow");
        public abstract void Close([CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow");

        #region Common Methods

        /// <summary>
        /// 更新设备ID
        /// </summary>
        /// <param name="deviceId"></param>
        protected void UpdateDeviceId(string deviceId)
        {
            DeviceId = deviceId;
            // DisplayIndex and IsPrimaryWindow feed KeyWord, so log lines written after this call
            // carry the new display. Before the first bind, DisplayIndex stays at its initial 9.
            DisplayIndex = IOC.WindowManager.GetDisplayIndex(DeviceId);
            IsPrimaryWindow = IOC.WindowManager.IsPrimaryWindow(DeviceId);
        }

        protected void LogError(string message, [CallerMemberName] string? callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1)
        {
            // KeyWord is evaluated on every call, so the prefix reflects the current device
            // binding rather than the one at construction.
            var msg = $"{KeyWord},{message}";
            Log.Instance.Error(msg, callerMemberName, callerFilePath, callerLineNumber);
        }

        protected void LogInfo(string message, [CallerMemberName] string? callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1)
        {
            var msg = $"{KeyWord},{message}";
            Log.Instance.Info(msg, callerMemberName, callerFilePath, callerLineNumber);
        }

        protected void LogInfo(string message, LogTransInfo logTransInfo, [CallerMemberName] string? callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1)
        {
            var msg = $"{KeyWord},{message}";
            Log.Instance.Info(msg, logTransInfo, callerMemberName, callerFilePath, callerLineNumber);
        }

        protected void LogWarn(string message, [CallerMemberName] string? callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1)
        {
            var msg = $"{KeyWord},{message}";
            Log.Instance.Warn(msg, callerMemberName, callerFilePath, callerLineNumber);
        }
        #endregion
    }
}
