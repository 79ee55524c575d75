/*
 * Lets one view model serve several user controls by counting attached controls by hash code. The
 * first attach runs Init and the last detach runs Clean. Controls in between only get or lose the
 * DataContext.
 */
using RoomsHost.Common;
using RoomsHost.Common.Interfaces;
using RoomsHost.UserControls.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels;
using System.Collections.Generic;

namespace RoomsHost.ViewModels
{
    public class SelfManagementViewModelBase : ViewModelBase
    {
        /// <summary>
        /// Hash codes of attached controls, whose count drives Init and Clean. Example: attach A
        /// (Init, count 1), attach B (2), detach A (1), detach B (Clean, 0).
        /// </summary>
        private List<int> controlHashList = new List<int>();

        public void UseDataContext(LogTransInfo logTransInfo, RoomsUserControlBase roomsUserControlBase)
        {
            var tempLogInfo = new LogTransInfo(logTransInfo);

            LogInfo($"Start,controlHashList={controlHashList.Count},Source={roomsUserControlBase.KeyWord}", tempLogInfo);

            //note 如果已经存在直接返回
            if (controlHashList.Contains(roomsUserControlBase.HashCode))
            {
                // A repeated attach leaves the count unchanged, so one later detach still brings
                // it back down.
                LogInfo("Return,Already exist list,Source=" + roomsUserControlBase.KeyWord, tempLogInfo);

                return;
            }

            //note 数量是0的时候进行初始化
            if (controlHashList.Count == 0)
                Init(logTransInfo);

            //note 添加到列表中
            controlHashList.Add(roomsUserControlBase.HashCode);

            //note 设置UI的数据上下文
            roomsUserControlBase.DataContext = this;

            LogInfo($"End,controlHashList={controlHashList.Count},Source={roomsUserControlBase.KeyWord}", tempLogInfo);
        }

        public void RemoveDataContext(LogTransInfo logTransInfo, RoomsUserControlBase roomsUserControlBase)
        {
            var tempLogInfo = new LogTransInfo(logTransInfo);

            LogInfo($"Start,controlHashList={controlHashList.Count},Source={roomsUserControlBase.KeyWord}", tempLogInfo);

            //note 如果没有存在列表当中 则直接返回
            if (!controlHashList.Contains(roomsUserControlBase.HashCode))
            {
                // Detaching a control that was never attached changes neither its DataContext nor
                // the count.
                LogInfo("Return,not in list,Source=" + roomsUserControlBase.KeyWord, tempLogInfo);

                return;
            }

            //note 先置空
            roomsUserControlBase.DataContext = null;

            //note 如果列表只有一个的话 则进行清理
            if (controlHashList.Count == 1)
            {
                // Clean runs while the last hash is still listed, before the Remove below.
                Clean(tempLogInfo);
            }

            //note 从列表中移除
            controlHashList.Remove(roomsUserControlBase.HashCode);

            LogInfo($"End,controlHashList={controlHashList.Count},Source={roomsUserControlBase.KeyWord}", tempLogInfo);
        }
    }
}
