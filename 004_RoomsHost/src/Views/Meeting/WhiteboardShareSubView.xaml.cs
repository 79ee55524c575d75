/*
 * Hosts a shared whiteboard inside a web view. The lifecycle base drives it: initialize prepares
 * the participant-info and annotation child views, first load starts the web view and hands its
 * viewport to the view model, and clean releases them again.
 */
using System.Windows;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.Views.Bases;
using RoomsHost.Views.WebView;

namespace RoomsHost.Views.Meeting;

public partial class WhiteboardShareSubView : RoomsViewLifecycle<WhiteboardShareSubViewModel>
{

    public WhiteboardShareSubView(ViewType viewType)
    {
        InitializeComponent();

        // 辅流白板设置圆角
        if (viewType == ViewType.WhiteboardScreenShareSub)
        {
            MaskBorder.CornerRadius = new CornerRadius(14);
        }
    }

    protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
    {
        base.OnViewFirstLoaded(logTransInfo);
        Webview.Initialize(logTransInfo);
        // Runs after the web view is initialized, because the sharing viewport is read from its
        // manager.
        ViewModel.UpdateViewPortView(logTransInfo, Webview.Manager.GetSharingViewPort());
    }

    protected override void OnInitialize(LogTransInfo logTransInfo)
    {
        base.OnInitialize(logTransInfo);
        ShareContentParticipantViewInfo.Initialize(logTransInfo);
        SharingAnnotationsView.Initialize(logTransInfo);
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        Webview.Clean(logTransInfo);
        SharingAnnotationsView.Clean(logTransInfo);
        ShareContentParticipantViewInfo.Clean(logTransInfo);
        // Base cleanup runs last, after the child views are released.
        base.OnClean(logTransInfo);
    }
}
