/*
 * View lifecycle contract: Initialize, Clean and BindDisplayInfo each take a LogTransInfo, and
 * BindDisplayInfo also takes a device id string.
 */
using RoomsHost.Common.Interfaces;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Views.Bases
{
    /// <summary>
    /// 基础生命周期接口
    /// </summary>
    public interface IRoomsViewLifecycle : IRoomsBase
    {
        /// <summary>
        /// 界面初始化
        /// </summary>
        void Initialize(LogTransInfo logTransInfo);
        void Clean(LogTransInfo logTransInfo);
        void BindDisplayInfo(LogTransInfo logTransInfo, string deviceId);
    }
}
