using RoomsHost.Utils.Logger;
using RoomsHost.Common.Interfaces;

namespace RoomsHost.ViewModels
{
    /// <summary>
    /// VM基础生命周期接口
    /// </summary>
    public interface IViewModelBase : IRoomsBase
    {
        /// <summary>
        /// View.Init -> VM.Init
        /// </summary>
        /// <param name="logTransInfo"></param>
        void Init(LogTransInfo logTransInfo);

        /// <summary>
        /// View.Clean -> VM.Clean
        /// </summary>
        /// <param name="logTransInfo"></param>
        void Clean(LogTransInfo logTransInfo);

        /// <summary>
        /// View.BindDisplayInfo -> VM.BindDisplayInfo
        /// </summary>
        void BindDisplayInfo(LogTransInfo logTransInfo, string deviceId);

        /// <summary>
        /// 开始执行 - 可选
        /// </summary>
        /// <param name="logTransInfo"></param>
        void Start(LogTransInfo logTransInfo);
    }
}
