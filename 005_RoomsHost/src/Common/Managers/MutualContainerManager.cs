/*
 * Shows one RoomsUserControlBase at a time inside a ContentControl, replacing or removing it.
 * ShowContent binds display info to the new element and initializes it, puts it in the container,
 * then cleans the element shown before and records the new one. ClearContent empties the container
 * and cleans the recorded element. The nowContent field is the state both methods share.
 * OnBindDisplayInfo passes later display binding on to whatever element is shown. When there is no
 * container or nothing to change, both methods log and return ResultState.Return without touching
 * anything.
 */
using RoomsHost.Common.Enums;
  
using RoomsHost.UserControls.Base;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
 

namespace RoomsHost.Common.Managers
{
    /// <summary>
    /// Mutual container manager.
    /// </summary>
    public class MutualContainerManager : RoomsManagerBase
    {
        /// <summary>
        /// Set once by the constructor; both public methods check it and return ResultState.Return
        /// when it is null.
        /// </summary>
        private ContentControl? container = null;
        /// <summary>
        /// The element last placed by ShowContent, or null after ClearContent. It is compared by
        /// reference to skip repeat calls, and it is the one cleaned when it is replaced or
        /// cleared.
        /// </summary>
        private RoomsUserControlBase? nowContent = null;

        public MutualContainerManager(ContentControl contentControl)
        {
            container = contentControl;
        }

        /// <summary>
        /// Caller name and path default to the calling member and its source file and are used only
        /// for log text.
        /// </summary>
        public ResultState ShowContent(LogTransInfo logTransInfo, RoomsUserControlBase element, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            var caller = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            if (container == null)
            {
                Log.Instance.Info(KeyWord + ",Caller=" + caller + ",coverGrid == null,Return");
                return ResultState.Return;
            }
            // Showing the element that is already current returns early. Without this check the
            // code below would initialize it again and then Clean the control that is still on
            // screen.
            if (element == nowContent)
            {
                Log.Instance.Info(KeyWord + ",Caller=" + caller + ",element = nowContent,Return");
                return ResultState.Return;
            }
            // A new LogTransInfo is built from the passed one, and all logging in this call uses
            // it.
            LogTransInfo logTransInfoTmp = new LogTransInfo(logTransInfo);

            LogInfo("Start,Caller=" + caller + ",Element=" + element.KeyWord, logTransInfoTmp);
            element.BindDisplayInfo(logTransInfoTmp, DeviceId);
            
            if (element is RoomsUserControl roomsUserControl)
            {
                roomsUserControl.Initialize(logTransInfoTmp);
            }
            
            // The new element is bound and initialized before it is assigned. The old element is
            // cleaned only after the container has switched, so the container never holds a
            // control after its Clean.
            container.Content = element;
            
            // nowContent still refers to the previous element here. Elements that are not
            // RoomsUserControl are swapped out without any cleanup.
            if (nowContent is RoomsUserControl userControl)
            {
                userControl.Clean(logTransInfoTmp);
            }
            nowContent = element;
            LogInfo("End,Caller=" + caller, logTransInfoTmp);
            return ResultState.Success;
        }


        public ResultState ClearContent(LogTransInfo logTransInfo, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            var caller = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            if (container == null)
            {
                Log.Instance.Info(KeyWord + ",Caller=" + caller + ",coverGrid == null,Return");
                return ResultState.Return;
            }
            // Returns early only when both are null. Content set on the container by other code is
            // still cleared even if nowContent is null.
            if (container.Content == null && nowContent == null)
            {
                Log.Instance.Info(KeyWord + ",Caller=" + caller + ",Content == null,Return");
                return ResultState.Return;
            }
            LogTransInfo logTransInfoTmp = new LogTransInfo(logTransInfo);

            LogInfo("Start,Caller=" + caller + ",Content=" + (container.Content?.GetType().Name ?? "Null"), logTransInfoTmp);
            container.Content = null;

            
            
            if (nowContent is RoomsUserControl userControl)
            {
                userControl.Clean(logTransInfoTmp);
            }
            nowContent = null;
            LogInfo("End,Caller=" + caller, logTransInfoTmp);
            return ResultState.Success;
        }


        /// <summary>
        /// Lets a new device id reach the element on screen. Nothing happens when no element is
        /// shown.
        /// </summary>
        protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
            nowContent?.BindDisplayInfo(logTransInfo, deviceId);
        }


    }
}
