using System.Windows;
using System.Windows.Controls;
using DranoNex;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Services;
using RoomsHost.Views.Bases;

namespace RoomsHost.UserControls.HomeContent;

/// <summary>
/// HomeBasicInfoControl
/// </summary>
public partial class HomeBasicInfoControl : RoomsUserControl
{
    /// <summary>
    /// Initializes a new instance of the <see cref="HomeBasicInfoControl" /> class.
    /// </summary>
    public HomeBasicInfoControl()
    {
        InitializeComponent();
    }

    /// <summary>
    ///     Override on initialize.
    /// </summary>
    /// <param name="logTransInfo">Log common param.</param>
    protected override void OnInitialize(Utils.Logger.LogTransInfo logTransInfo)
    {
        base.OnInitialize(logTransInfo);
        // The address control gets the same log context as this control, so its lifecycle entries
        // share one trace.
        homeIpAddress.Initialize(logTransInfo);
        hostPairingCodeIndicator.Initialize(logTransInfo);
    }

    /// <summary>
    /// 视图第一次加载完成，都会调用。
    /// </summary>
    /// <param name="logTransInfo"></param>
    protected override void OnViewFirstLoaded(Utils.Logger.LogTransInfo logTransInfo)
    {
        base.OnViewFirstLoaded(logTransInfo);
        // just for debug lifecycle issue.
        Utils.Manager.RoomsLifecycleDebugManager.PrintSnapshot(nameof(OnViewFirstLoaded));
        // Reports the home view as the main view for this window, once per first load rather than
        // on every reload.
        CommonServiceCenter.RoomsStateService.ChangeRoomsMainView(logTransInfo, IsPrimaryWindow, RoomsMainView.HomeView);
    }

    /// <summary>
    /// Overrides OnClean.
    /// </summary>
    /// <param name="logTransInfo">Log common param.</param>
    protected override void OnClean(Utils.Logger.LogTransInfo logTransInfo)
    {
        // The child is cleaned before the base cleanup runs, mirroring the reverse of the
        // initialize order.
        homeIpAddress.Clean(logTransInfo);
        hostPairingCodeIndicator.Clean(logTransInfo);
        base.OnClean(logTransInfo);
    }
}
