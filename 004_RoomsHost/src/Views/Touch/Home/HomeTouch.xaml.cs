/*
 * Builds the touch home screen from child controls, which it initializes, binds to a display and
 * cleans in turn. It shows or hides a camera preview when the view model's controller raises
 * OnCameraPreview. A digital signage container exists only on the primary window, and every step
 * that touches it is guarded by IsPrimaryWindow.
 */
using RoomsHost.UserControls;
using RoomsHost.UserControls.HomeContent;
using RoomsHost.Utils.Logger;
using DranoNex.ViewModels;
using System.Windows.Controls;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.Views.Bases;

namespace RoomsHost.Views.Touch.Home;

/// <summary>
/// Interaction logic for HomeTouch.xaml
/// </summary>
public partial class HomeTouch : RoomsViewLifecycle<HomeTouchViewModel>
{
    /// <summary>
    /// Created only in OnInitialize on the primary window, so it stays null on other windows.
    /// </summary>
    private DigitalSignageContainer _digitalSignageContainer;

    public HomeTouch()
    {
        InitializeComponent();
    }

    protected override void OnInitialize(LogTransInfo logTransInfo)
    {
        base.OnInitialize(logTransInfo);

        cameraPreviewContainer.Initialize(logTransInfo);

        // The subscription is skipped when the view model or its controller is null, and OnClean
        // uses the same check before unsubscribing.
        if (ViewModel is not null && ViewModel.ViewModelController is not null)
        {
            ViewModel.ViewModelController.OnCameraPreview += OnCameraPreview;
        }

        homeMutualContainer.Initialize(logTransInfo, ViewModel, DeviceId);
        homeBasicInfoControl.Initialize(logTransInfo);

        if (IsPrimaryWindow)
        {
            _digitalSignageContainer = new DigitalSignageContainer();
            GridDigitalSignage.Children.Add(_digitalSignageContainer);
            _digitalSignageContainer.Initialize(logTransInfo);
        }
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        // Unsubscribing first stops preview events from reaching the preview container after it
        // has been cleaned.
        if (ViewModel is not null && ViewModel.ViewModelController is not null)
        {
            ViewModel.ViewModelController.OnCameraPreview -= OnCameraPreview;
        }

        cameraPreviewContainer.Clean(logTransInfo);
        homeMutualContainer.Clean(logTransInfo);
        homeBasicInfoControl.Clean(logTransInfo);

        if (IsPrimaryWindow)
        {
            _digitalSignageContainer.Clean(logTransInfo);
        }

        // base.OnClean runs last, after every child control has been cleaned.
        base.OnClean(logTransInfo);
    }

    protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
    {
        base.OnBindDisplayInfo(logTransInfo, deviceId);

        homeMutualContainer.BindDisplayInfo(logTransInfo, deviceId);
        homeBasicInfoControl.BindDisplayInfo(logTransInfo, deviceId);

        if (IsPrimaryWindow)
        {
            _digitalSignageContainer.BindDisplayInfo(logTransInfo, deviceId);
        }
    }

    private void OnCameraPreview(bool isShow)
    {
        // The event carries only a flag, so a fresh LogTransInfo is created to tie this call's log
        // lines together.
        var logTransInfo = new LogTransInfo();

        LogInfo($"Enter! isShow:{isShow}", logTransInfo);

        if (isShow)
        {
            cameraPreviewContainer.ShowCameraPreview(logTransInfo);
            LogInfo($"End! ShowCameraPreview", logTransInfo);
        }
        else
        {
            cameraPreviewContainer.HideCameraPreview(logTransInfo);
            LogInfo($"End! HideCameraPreview", logTransInfo);
        }
    }
}
