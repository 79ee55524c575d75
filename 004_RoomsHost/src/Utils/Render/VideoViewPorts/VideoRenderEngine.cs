/*
 * Wraps a native DranoNex video render engine for one video host window and relays its callbacks.
 * The constructor gets an engine and registers this object as its sink. It then takes the host's
 * window handle, initializes the engine at 25 fps and subscribes to StartRecordVideo so each such
 * event captures a frame. Public methods forward name, DPI, flip, video state, colour and texture
 * settings to the engine, and most first call CheckDispose. CheckDispose treats a null
 * RenderEngine as disposed and turns the call into a logged no-op. Exit cleans the engine and
 * drops both references.
 */
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Manager;
using RoomsHost.Common.Managers;
using RoomsHost.Utils.Extension;
using RoomsHost.UserControls.WebView;
using RoomsHost.Event;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows;
using RoomsHost.Common.Base;
using RoomsHost.Common.Models;

namespace RoomsHost.Utils.Render.VideoViewPorts;

/// <summary>
/// The sink callbacks onVideoRendered and onRenderException are re-raised as OnVideoRendered and
/// OnRenderException.
/// </summary>
public class VideoRenderEngine : RoomsBaseClass ,DranoNex.IVideoRenderEngineSink
{
    /// <summary>
    /// These are public delegate fields, not events, so outside code can also assign or invoke them
    /// directly.
    /// </summary>
    public EventHandler<LogTransInfo> OnVideoRendered;
    public EventHandler<TransEntity<string>> OnRenderException;
    /// <summary>
    /// VideoRendered is set before the handlers run, so they see it true; ClearScreen sets it back
    /// to false.
    /// </summary>
    public void onVideoRendered()
    {
        var l = new LogTransInfo();
        LogInfo($"Start", l);
        VideoRendered = true;
        OnVideoRendered?.Invoke(this, l);
        LogInfo($"End", l);
    }

    // 上层收到该调用后就可以认为当前VideoRendered引擎产生异常，并停止相关后续处理。渲染引擎层禁止主动调用它停掉系统上层逻辑。该函数仅提供警示消息兜底用。比如渲染引擎初始化失败了。
    public void onRenderException(string errorCode)
    {
        // VideoRendered becomes true here too, just as after a real frame, so that flag alone
        // cannot tell a drawn frame from an engine error.
        var l = new LogTransInfo();
        LogInfo($"Start,errorCode={errorCode}", l);
        VideoRendered = true;
        OnRenderException?.Invoke(this, new TransEntity<string>(l, errorCode));
        LogInfo($"End", l);
    }
    /// <summary>
    /// This is null after Exit, and CheckDispose uses that null as the disposed marker.
    /// </summary>
    public DranoNex.IVideoRenderEngine RenderEngine { get; private set; }
    /// <summary>
    /// This is the native window handle given to the engine in Init; it is 0 after Exit.
    /// </summary>
    private long renderHandle = -1;
    private IVideoHost? videoRenderControl;
    public IVideoHost? VideoRenderControl => videoRenderControl;
    /// <summary>
    /// The value -1 means no DPI has been sent yet, so the first SetDPIValue call forwards its
    /// value.
    /// </summary>
    private double currentDpiValue = -1;
    /// <summary>
    /// This holds the last flip state sent to the engine; FlipHorizontally skips calls that match
    /// it.
    /// </summary>
    private bool lastFlipStatus = false;
    public bool IsInit { get; private set; } = false;
    public bool VideoRendered { get; private set; } = false;
    private string? _controlKey = "Null";
    public override string KeyWord => $"{TypeName}<{HashCode}>-{_controlKey}";
    /// <summary>
    /// This reports broken when the engine reference is gone, so it is true after Exit.
    /// </summary>
    public bool IsRenderBroken => RenderEngine?.getIsRenderBroken() ?? true;
    public readonly int HashCode;
    public readonly string TypeName = string.Empty;
    /// <summary>
    /// Default ARGB background, used when the host's BgColor is null.
    /// </summary>
    private static readonly int bgColor;
    static VideoRenderEngine()
    {
        bgColor = GetArgbColor("#FF1A1A1A");
    }

    public void UpdateBackground(string colorString)
    {
        if (CheckDispose())
        {
            return;
        }
        // A six-digit "#RRGGBB" parses with a top byte of zero, so the alpha byte would be 0.
        var a = GetArgbColor(colorString);
        RenderEngine.setBgColor(a);
        LogInfo($"colorString={colorString},Color={a}");
    }

    /// <summary>
    /// renderHandle has to be read from the host before Init, which hands it to the engine.
    /// </summary>
    public VideoRenderEngine(IVideoHost control)
    {
        RenderEngine = ViewModels.ViewModelService.GetVideoRenderEngine();
        RenderEngine.addSink(this);
        videoRenderControl = control;
        renderHandle = videoRenderControl.Handle;
        Init(control.BgColor ?? bgColor);
        RoomsEventManager.AddHandler(this, RoomsEventType.StartRecordVideo, StartRecordVideoInvokeHandler);
        // These are assigned last, so until here KeyWord shows an empty type name and hash 0.
        TypeName = GetType().Name;
        HashCode = GetHashCode();
    }

    #region static func

    /// <summary>
    /// Process-wide setup shared by all instances: one 36x36 indicator with no SVG, placed left and
    /// vertically centred. It also sets the GPU preference from the cache, turns texture reuse on
    /// and passes the two Roboto font files. FreeIndicatorSource releases this setup.
    /// </summary>
    public static void InitializeIndicatorSource()
    {
        var videoRenderIndicators = new List<DranoNex.RenderIndicatorInfo>
        {
            new()
            {
                groupId = 0,
                id = 0,
                svgFilePath = string.Empty,
                width = 36,
                height = 36,
            }
        };
        var renderLayoutConfig = new DranoNex.RenderLayoutConfigInfo
        {
            indicatorAreaPos = new DranoNex.RenderDrawPosition()
            {
                horiAlign = DranoNex.EHorizontalAlignment.HorizontalAlignment_Left,
                vertAlign = DranoNex.EVerticalAlignment.VerticalAlignment_Center
            }
        };
        var s = new DranoNex.RenderConfigInfo
        {
            renderVideoIfOnlyArrived = false,
            supportPresentDirtyRectOnVideo = false,
            preferSpecificGPU = CacheHelper.Instance.PreferSpecificGPU,
            reuseTexture = true
        };
        var fontPaths = new List<string>
        {
            FileUtil.GetAbsolutePath("Resources\\Assets\\fonts\\RobotoRegular\\Roboto-Regular.ttf").Data,
            FileUtil.GetAbsolutePath("Resources\\Assets\\fonts\\RobotoBold\\Roboto-Bold.ttf").Data
        };
        DranoNex.IVideoRenderEngine.globalInit(videoRenderIndicators, fontPaths, renderLayoutConfig, s);
    }

    public static void FreeIndicatorSource()
    {
        DranoNex.IVideoRenderEngine.globalFree();
    }

    /// <summary>
    /// Base-16 Convert.ToInt32 reads eight hex digits as two's complement. For example, "#FF1A1A1A"
    /// becomes 0xFF1A1A1A and then -15066598 instead of overflowing. Non-hex characters throw a
    /// FormatException.
    /// </summary>
    public static int GetArgbColor(string color)
    {
        return Convert.ToInt32(color.Replace("#", ""), 16);
    }
    #endregion
    /// <summary>
    /// This runs only when the object is collected, and it removes the lifecycle debug entry keyed
    /// by HashCode.
    /// </summary>
    ~VideoRenderEngine()
    {
        RoomsLifecycleDebugManager.Remove(HashCode);
    }
    /// <summary>
    /// Clean must run while RenderEngine is still set, because it returns early once the reference
    /// is null. A second Exit only logs.
    /// </summary>
    public void Exit()
    {
        LogInfo($"Start");
        renderHandle = 0;
        Clean();
        RenderEngine = null;
        videoRenderControl = null;
        LogInfo($"End");
    }

    #region message handler
    private void StartRecordVideoInvokeHandler(object sender, RoomsEvent e)
    {
        if (e.EventType == RoomsEventType.StartRecordVideo)
        {
            CaptureFrame();
        }
    }
    #endregion

    #region private method
    /// <summary>
    /// Init runs once per instance: IsInit blocks repeat calls until Clean clears it. It passes the
    /// host handle, the background ARGB value and the "Roboto" family, then fixes the frame rate at
    /// 25.
    /// </summary>
    private void Init(int backgroundColor)
    {
        if (CheckDispose())
        {
            return;
        }
        if (IsInit)
        {
            return;
        }
        RenderEngine.init(
            renderHandle,
            backgroundColor,
            "Roboto");
        RenderEngine.setFps(25);
        IsInit = true;
    }
    #endregion

    #region interface
    public void SetDPIValue(double dpiValue)
    {
        // The work is posted to the main dispatcher, so the engine call happens on that thread
        // after this method returns.
        RoomsDispatcherManager.MainDispatcher.DispatchToInvokeAsync(() =>
        {
            if (CheckDispose())
            {
                return;
            }
            // Values are compared as decimal, and a repeat of the current DPI is ignored. For
            // example, 1.5 after 1.25 is forwarded and stored, but a second 1.5 does nothing.
            if (Convert.ToDecimal(dpiValue) != Convert.ToDecimal(currentDpiValue))
            {
                RenderEngine.onDpiChanged((float)dpiValue);
                LogInfo($"update Render Engine DPI:{dpiValue}, old value:{currentDpiValue}");
                currentDpiValue = dpiValue;
            }
        });
    }



    public void FlipHorizontally(bool needFlip)
    {
        LogInfo($"Start");
        // This check runs before CheckDispose, and lastFlipStatus changes only when the engine
        // exists.
        if (lastFlipStatus == needFlip)
        {
            return;
        }

        if (CheckDispose())
        {
            return;
        }
        lastFlipStatus = needFlip;
        RenderEngine.flipHorizontally(needFlip);
        LogInfo($"needFlip={needFlip}");
    }

    public void SetName(string name, LogTransInfo logTransInfo)
    {
        var l = new LogTransInfo(logTransInfo);
        LogInfo($"Start,name={name}", l);

        if (CheckDispose())
        {
            return;
        }
        // Every call also resets the indicator area to a fixed length of 100 with no stretch.
        RenderEngine.setIndicatorAreaLength(DranoNex.EIndicatorAreaStretchMode.IndicatorAreaStretchMode_No, 100);
        var opts = new DranoNex.RenderFontInfo
        {
            fontSize = 18,
            fontWeight = 400,
            argbFontColor = -1
        };
        // The engine's result is only logged and is not returned to the caller.
        var r = RenderEngine.setParticipantName(name, opts);
        LogInfo($"End,name={name},result={r}", l);
    }

    public void ClearScreen(LogTransInfo logTransInfo)
    {
        var l = new LogTransInfo(logTransInfo);
        LogInfo($"Start", l);
        if (CheckDispose())
        {
            LogInfo($"Return, videoRenderEngine has been disposed.", l);
            return;
        }
        // Clearing the flag lets the next onVideoRendered mark the first frame after the clear.
        VideoRendered = false;
        RenderEngine.clearScreen();
        LogInfo($"End", l);
    }

    public void Invalidate(LogTransInfo logTransInfo)
    {
        var l = new LogTransInfo(logTransInfo);
        LogInfo($"Start", l);
        if (CheckDispose())
        {
            LogInfo($"Return, videoRenderEngine has been disposed.", l);
            return;
        }

        RenderEngine.invalidate();
        LogInfo($"End", l);
    }

    public void OnWndSizeChanged()
    {
        LogInfo($"Start");
        // ContextIdle ranks below layout and render priority, so the resize reaches the engine
        // after pending WPF work on the main dispatcher.
        RoomsDispatcherManager.MainDispatcher.DispatchToInvokeAsync(() =>
        {
            if (CheckDispose())
            {
                return;
            }

            RenderEngine.onWndSizeChanged();
            LogInfo(
                $"invoke onWndSizeChanged(), render handle:{renderHandle}, hash:{GetHashCode()}, video host hash:{videoRenderControl?.GetHashCode()}");
        },
        DispatcherPriority.ContextIdle);
    }

    public void ResetVideoState(LogTransInfo logTransInfo)
    {
        var l = new LogTransInfo(logTransInfo);
        LogInfo($"Start", l);
        if (CheckDispose())
        {
            LogInfo($"Return, videoRenderEngine has been disposed.", l);
            return;
        }

        // This matches SetVideoState with hasVideo set to false.
        RenderEngine.setVideoState(false);
        LogInfo($"End, finish setVideoState to D2DRender:false");
    }

    public void SetVideoState(LogTransInfo logTransInfo, bool hasVideo)
    {
        var l = new LogTransInfo(logTransInfo);
        LogInfo($"Start, input parameter: hasVideo:{hasVideo}", l);
        if (CheckDispose())
        {
            LogInfo($"Return, videoRenderEngine has been disposed.", l);
            return;
        }

        RenderEngine.setVideoState(hasVideo);
        LogInfo($"End, finish setVideoState to D2DRender:{hasVideo}");
    }

    public void SetRenderName(string key)
    {
        if (CheckDispose())
        {
            return;
        }
        // A null or empty key restores the "Null" label used by KeyWord.
        if (string.IsNullOrEmpty(key))
        {
            _controlKey = "Null";
            return;
        }
        _controlKey = key;
    }

    public void SetTransToken(string transToken)
    {
        if (CheckDispose())
        {
            return;
        }
        RenderEngine.setTransToken(transToken);
        LogInfo("transToken=" + transToken);
    }

    public void updateReuseTexture(bool reuseTexture)
    {
        if (CheckDispose())
        {
            return;
        }

        RenderEngine.updateReuseTexture(reuseTexture);
        LogInfo($"updateReuseTexture={reuseTexture}");
    }

    public void Reset(LogTransInfo logTransInfo, bool isFlipHorizontally = false)
    {
        var l = new LogTransInfo(logTransInfo);
        LogInfo($"Start,isFlipHorizontally={isFlipHorizontally},Start reset video render engine.", l);
        // Video state is turned off in every case, even when the method returns early.
        ResetVideoState(l);

        // When the engine is already flipped and the caller passes true, flip, screen and name key
        // are left as they are.
        if (lastFlipStatus && isFlipHorizontally)
        {
            LogInfo($"local video no need reset.", l);
            return;
        }

        FlipHorizontally(false);
        ClearScreen(l);
        SetRenderName(string.Empty);
        LogInfo($"End,reset video render engine.", l);
    }

    public void CaptureFrame()
    {
        LogInfo($"Start");
        if (CheckDispose())
        {
            return;
        }
        // The engine is given only this directory under the user's temp folder,
        // TelraRio\VideoFrame.
        var saveDir = Path.Combine(Path.GetTempPath(), "TelraRio", "VideoFrame");
        RenderEngine.captureFrame(saveDir);
        LogInfo($"End,saveDir="+ saveDir);
    }

    /// <summary>
    /// There is no disposal check here, so this must not be called after Exit, when RenderEngine is
    /// null.
    /// </summary>
    public DranoNex.IVideoFrameNativeSink getVideoFrameNativeSink()
    {
        return RenderEngine.getVideoFrameNativeSink();
    }

    public void EnableMockRenderException()
    {
        RenderEngine.enableMockRenderException();
    }
#endregion

#region private method
    /// <summary>
    /// Clean removes this sink, releases the engine and clears IsInit; Exit calls it before
    /// dropping the reference.
    /// </summary>
    private void Clean()
    {
        LogInfo($"Start");
        if (CheckDispose())
        {
            return;
        }
        RenderEngine.removeSink(this);
        RenderEngine.clean();
        IsInit = false;
        LogInfo($"End");
    }

    /// <summary>
    /// CallerMemberName fills in the calling method's name. Inside a dispatcher lambda this is the
    /// enclosing method, such as SetDPIValue.
    /// </summary>
    private bool CheckDispose([CallerMemberName] string caller = "unknow")
    {
        var result = RenderEngine == null;
        if (result)
        {
            LogInfo($"videoRenderEngine has been disposed, caller:"+ caller);
        }

        return result;
    }

#endregion
}
