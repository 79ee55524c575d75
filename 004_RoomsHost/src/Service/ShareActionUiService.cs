/*
 * Opens and closes the share guide through its UI controller, with start and end logging around
 * each controller call; the init and clean hooks add no work of their own.
 */
using RoomsHost.Common.UIControllers;
using RoomsHost.Service.Base;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Service
{
  public class ShareActionUiService : ServiceBase<UIShareActionUiController>
  {
    protected override void OnInit(LogTransInfo logTransInfo)
    {
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
    }

    public void CloseShareGuide(LogTransInfo logTransInfo)
    {
      // Each call logs under a new LogTransInfo built from the caller's, not under the caller's
      // own object.
      LogTransInfo sendMessageLogTransInfo = new LogTransInfo(logTransInfo);
      LogInfo("Start", sendMessageLogTransInfo);

      Controller.closeShareGuide();

      LogInfo("End", sendMessageLogTransInfo);
    }

    public void ShowShareGuide(LogTransInfo logTransInfo, Ixvalin.EShareGuideTab tab)
    {
      LogTransInfo sendMessageLogTransInfo = new LogTransInfo(logTransInfo);
      LogInfo("Start", sendMessageLogTransInfo);

      Controller.showShareGuide(tab);

      LogInfo("End", sendMessageLogTransInfo);
    }
  }
}
