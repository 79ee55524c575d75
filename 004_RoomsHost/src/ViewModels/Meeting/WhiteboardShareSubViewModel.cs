/*
 * Shows a shared whiteboard in a meeting. Every non-null view port passed in gets a fresh
 * WhiteBoardViewPortViewModel, and cleanup cleans whichever whiteboard port is active.
 */
using CommunityToolkit.Mvvm.Input;
using DranoNex;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.ViewPortViewModel;

namespace RoomsHost.ViewModels.Meeting
{
    //共享 白板
    public class WhiteboardShareSubViewModel : BaseActiveSubViewViewModel
    {
        protected override void OnInit(LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);
        }
        protected override void OnClean(LogTransInfo logTransInfo)
        {
            (ActiveViewPort as WhiteBoardViewPortViewModel)?.Clean(logTransInfo);
            base.OnClean(logTransInfo);
        }
        public override void UpdateViewPortView(LogTransInfo logTransInfo, IViewPortViewModel? viewPortView)
        {
            LogTransInfo oldLogInfo = new LogTransInfo(logTransInfo);
            // A null source leaves the current port in place.
            if (viewPortView == null)
            {
                LogInfo("Return,viewPortView is null", oldLogInfo);
                return;
            }
            LogInfo("Start", oldLogInfo);
            var vieport = new WhiteBoardViewPortViewModel(viewPortView, ViewName);
            {
                // The port is made active before InitAndStart runs, and both steps happen on every
                // call.
                SetActiveViewPort(oldLogInfo, vieport);
                vieport.InitAndStart(oldLogInfo);
            }

            LogInfo("End", oldLogInfo);
        }
    }
}
