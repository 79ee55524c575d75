/*
 * Binds a pooled render control to a view model and keeps the two in step. Apply sets the tile
 * background, the always-on-top flag and the view model, then marks the control Using. Free runs
 * the subclass hook, hides the control while dropping its view model, and marks it Available.
 * Assigning ViewModel releases the previous model before initializing a new one, and subclasses
 * join that sequence through the virtual Before/After hooks. Bounds changes pass a DPI-scaled size
 * on to the view model.
 */
using System.Drawing;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Models;
using RoomsHost.ViewModels;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.Layers;
using RoomsHost.Utils.Render.Pool;
using RoomsHost.Utils.Render.RenderElements;

namespace RoomsHost.Utils.Render.VideoViewPorts;
public class BaseRenderControl(VideoRenderLayerForm layerForm, int indexId) : HostControl(layerForm, indexId), IBounds, IInitClean
{
    /// <summary>
    /// Set during InitViewModel and not cleared by ReleaseViewModel, so it keeps the last view type
    /// after the model is detached.
    /// </summary>
    public ViewType LastViewName { get; protected set; } = ViewType.UnSetView;

    /// <summary>
    /// 是否是本地用户控件.
    /// </summary>
    public bool IsLocal { get; protected set; }
    /// <summary>
    /// Falls back to "Null" so log lines stay readable while no view model is attached.
    /// </summary>
    internal string LogDisplayName => (ViewModel?.DisplayName4Log ?? "Null");
    internal ViewType LogViewType => (ViewModel?.ViewName ?? ViewType.UnSetView);


    public void UpdateRoundedCorners(int cornerRadius)
    {
        CornerRadius = cornerRadius;
    }

    protected override void OnSetBounds(Rectangle rect)
    {
        UpdateViewModelBounds(rect);
    }

    private void UpdateViewModelBounds(Rectangle rect)
    {
        // The pixel size is divided by DpiValue; for example, a 1920x1080 rectangle at a DpiValue
        // of 2 reports 960x540 to the view model.
        ViewModel?.SetVideoTileStreamingSize(new BoundsSize(rect.Width / DpiValue, rect.Height / DpiValue));
        LogInfo($"SetBounds({rect.X},{rect.Y},{rect.Width},{rect.Height}),ViewName:{LogViewType},Displayname:{LogDisplayName}");
    }

    protected virtual void OnUpdateBackground(string color)
    {
    }

    /// <summary>
    /// Assigning ViewModel here runs the full release/init sequence, including the subclass hooks,
    /// before OnApply; ControlStatus becomes Using only after all of that.
    /// </summary>
    public void Apply(LogTransInfo logTransInfo, RenderViewApplyConfig applyConfig)
    {
        UpdateVideoTileType(applyConfig.VideoTileType);
        UpdateAlwaysTop(applyConfig.IsAlwaysTop);
        ViewModel = applyConfig.ViewModel;
        OnApply(logTransInfo, applyConfig);
        ControlStatus = RenderControlStatus.Using;
    }

    protected virtual void OnApply(LogTransInfo logTransInfo, RenderViewApplyConfig applyConfig)
    {
    }

    /// <summary>
    /// OnFree runs before Hide, so subclasses still see the attached view model; Hide with true
    /// then clears it through the ViewModel setter.
    /// </summary>
    public void Free(LogTransInfo logTransInfo)
    {
        OnFree(logTransInfo);
        Hide(logTransInfo, true);
        ControlStatus = RenderControlStatus.Available;
    }

    protected virtual void OnFree(LogTransInfo logTransInfo)
    {
    }

    private void UpdateVideoTileType(VideoTileType videoTileType)
    {
        string color = "#FF1A1A1A";
        // Only LowChromeCanvas tiles get the second colour; every other tile type keeps the
        // default.
        if (videoTileType == VideoTileType.LowChromeCanvas)
        {
            color = "#FF323439";
        }

        BackColor = ColorTranslator.FromHtml(color);

        // Subclasses receive the same HTML colour string that was applied to BackColor.
        OnUpdateBackground(color);

        LogInfo($"VideoTileType={videoTileType},color={color},BackColor={BackColor}");
    }


    private IViewModelInteroper _viewModel;
    public IViewModelInteroper ViewModel
    {
        get => _viewModel;
        // Null over an existing model only releases it; a different non-null model releases the
        // old one and initializes the new one; the same instance, or null over null, changes
        // nothing, so reassigning a model never re-initializes it.
        set
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo(@"Start", logTransInfo);
            if (value == null && _viewModel != null)
            {
                LogInfo(@"Line-A,value == null && _viewModel != null", logTransInfo);
                ReleaseViewModel(logTransInfo);
                _viewModel = value;
            }
            else if (_viewModel != value && value != null)
            {
                LogInfo(@"Line-B, _viewModel != value && value != null", logTransInfo);
                ReleaseViewModel(logTransInfo);
                _viewModel = value;
                InitViewModel(logTransInfo);
            }
            else
            {
                LogInfo(@"Line-C,No Change", logTransInfo);
            }
            LogInfo(@"End", logTransInfo);
        }
    }


    protected void ReleaseViewModel(LogTransInfo logTransInfo)
    {
        LogTransInfo releaseLogTransInfo = new LogTransInfo();
        if (_viewModel == null)
        {
            LogInfo("Return,ViewModel is null, no need to release", releaseLogTransInfo);
            return;
        }
        LogInfo("Start,ViewModel=" + _viewModel.KeyWord, releaseLogTransInfo);

        // Unsubscribing before Clean stops the old model's AutomationId updates from renaming this
        // control afterwards.
        _viewModel.OnAutomationIdUpdated -= Participant_OnAutomationIdUpdated;
        AutomationId = string.Empty;
        Name = "KeyWord=" + KeyWord;
        LogInfo("Displayname:" + LogDisplayName, releaseLogTransInfo);
        _viewModel.Clean(releaseLogTransInfo);

        // Identity fields return to placeholder values before AfterReleaseViewModel, so subclass
        // hooks see the cleared state.
        ViewName = ViewType.UnSetView;
        TransToken = "Unset";
        AfterReleaseViewModel(releaseLogTransInfo);

        LogInfo("End", releaseLogTransInfo);
    }

    protected virtual void AfterReleaseViewModel(LogTransInfo logTransInfo)
    {
    }

    protected void InitViewModel(LogTransInfo logTransInfo)
    {
        LogTransInfo initLogTransInfo = new LogTransInfo();
        if (_viewModel == null)
        {
            LogInfo("Return,ViewModel is null, no need to release", initLogTransInfo);
            return;
        }
        Log.Instance.Info("Start,ViewModel=" + _viewModel.KeyWord, initLogTransInfo);
        // The hook runs with _viewModel already assigned but before ViewName, AutomationId and
        // TransToken are copied from it.
        BeforeInitViewModel(initLogTransInfo);
        ViewName = _viewModel.ViewName;
        AutomationId = _viewModel.AutomationId;
        TransToken = _viewModel.TransToken;
        Name = "KeyWord=" + KeyWord + "|" + AutomationId;
        // Subscribed here and removed in ReleaseViewModel, so only the current model can rename
        // the control.
        _viewModel.OnAutomationIdUpdated += Participant_OnAutomationIdUpdated;

        // Gives the view model a reference back to this control.
        _viewModel.SetRenderControl(this);
        LastViewName = _viewModel.ViewName;
        AfterInitViewModel(initLogTransInfo);
        Log.Instance.Info("End", initLogTransInfo);
    }

    protected virtual void BeforeInitViewModel(LogTransInfo logTransInfo)
    {
    }

    protected virtual void AfterInitViewModel(LogTransInfo logTransInfo)
    {
    }

    /// <summary>
    /// With needCleanViewModel true, the view model is released through the ViewModel setter after
    /// its reactions are hidden.
    /// </summary>
    public void Hide(LogTransInfo logTransInfo, bool needCleanViewModel)
    {
        LogTransInfo childLogTransInfo = new LogTransInfo(logTransInfo);
        LogInfo($"Start,needCleanViewModel={needCleanViewModel}", childLogTransInfo);

        HideSelf();
        ViewModel?.HideReactions(childLogTransInfo);

        if (needCleanViewModel)
        {
            ViewModel = null;
        }

        _tryCount = 0;
        LogInfo(@"End", childLogTransInfo);
    }

    private void Participant_OnAutomationIdUpdated(object sender, string automationId)
    {
        AutomationId = automationId;
        // Rebuilds Name as KeyWord|AutomationId whenever the attached model reports a new id.
        Name = KeyWord + "|" + AutomationId;
    }

    public void SetHostBounds(int x, int y, int width, int height)
    {
        SetBounds(new(x, y, width, height));
    }

    public virtual void Init()
    {
    }

    public virtual void Clean()
    {
    }
}
