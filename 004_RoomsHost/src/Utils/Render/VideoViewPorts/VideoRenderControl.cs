/*
 * Hosts video whose drawing is done by a VideoRenderEngine instead of WinForms painting. Paint
 * messages are forwarded to the engine before default handling, while OnPaint and
 * OnPaintBackground do nothing. The engine is reset whenever a view model is released or attached.
 * After attaching, a broken engine is replaced before the model is initialized with it. Bounds
 * changes push the DPI value and a size-change notice to the engine.
 */
using System.Drawing;
using System.Windows.Forms;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.Layers;
using RoomsHost.Utils.Render.RenderElements;

namespace RoomsHost.Utils.Render.VideoViewPorts;

public class VideoRenderControl : BaseRenderControl, IVideoHost
{
    public VideoRenderControl(VideoRenderLayerForm layerForm, int indexId) : base(layerForm, indexId)
    {
        RenderEngine = new VideoRenderEngine(this);
    }

    public int? BgColor { get; }
    public string GetPositionInfo()
    {
        return $"{Top},{Left},{Width},{Height}";
    }


    public VideoRenderEngine RenderEngine { get; set; }

    #region Codes attached to engine

    /// <summary>
    /// Win32 paint message id.
    /// </summary>
    private readonly int WM_PAINT = 0x000F;

    protected override void WndProc(ref Message m)
    {
        if (m.Msg == WM_PAINT)
        {
            // Each paint message asks the engine to redraw; base.WndProc still runs afterwards so
            // the message is processed normally.
            RenderEngine?.Invalidate(new());
        }
        base.WndProc(ref m);
    }

    #endregion

    protected override void OnFree(LogTransInfo logTransInfo)
    {
        base.OnFree(logTransInfo);
        // The engine is reset as non-local on free and then invalidated so the freed tile is
        // redrawn.
        RenderEngine?.Reset(logTransInfo, false);
        RenderEngine?.Invalidate(logTransInfo);
    }
    protected override void OnPaint(PaintEventArgs e)
    {
        // Do nothing 
    }
    /// <summary>
    /// The base paint background uses a System DLL function SendMessage that is loaded during runtime, which is super slow.
    /// It can lead to an OOM due to memory leak in the system code. We don't use that, so skip it.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPaintBackground(PaintEventArgs e)
    {
        // Do nothing
    }

    protected override void OnUpdateBackground(string color)
    {
        RenderEngine?.UpdateBackground(color);
        base.OnUpdateBackground(color);
    }

    protected override void OnSetBounds(Rectangle rect)
    {
        base.OnSetBounds(rect);
        RenderEngine?.SetDPIValue(DpiValue);
        RenderEngine?.OnWndSizeChanged();
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        // Clearing ViewModel goes through the setter's release path, which also resets the engine
        // before Exit shuts it down.
        ViewModel = null;
        LastViewName = ViewType.UnSetView;
        RenderEngine?.Exit();
        LogInfo("Dispose!");
    }

    protected override void AfterReleaseViewModel(LogTransInfo logTransInfo)
    {
        base.AfterReleaseViewModel(logTransInfo);
        RenderEngine?.Reset(logTransInfo, IsLocal);
    }

    protected override void BeforeInitViewModel(LogTransInfo logTransInfo)
    {
        base.BeforeInitViewModel(logTransInfo);
        // IsLocal is read from the new model before the reset, so the engine is reset for the
        // correct local or remote mode.
        IsLocal = ViewModel.IsMe;
        RenderEngine?.Reset(logTransInfo, IsLocal);
    }

    protected override void AfterInitViewModel(LogTransInfo logTransInfo)
    {
        base.AfterInitViewModel(logTransInfo);
        // Repair runs before InitViewModel, so the model is handed a working engine rather than a
        // broken one.
        RepairVideoRenderEngine(new());
        string keyWord = $"[{KeyWord},ViewName:{LogViewType},Displayname:{LogDisplayName}]";
        ViewModel.InitViewModel(RenderEngine, keyWord);
    }
    public void RepairVideoRenderEngine(LogTransInfo logTransInfo)
    {
        // Returns early for a healthy engine; a broken one is exited and replaced by a new engine
        // bound to this control.
        if (!RenderEngine.IsRenderBroken)
        {
            return;
        }

        LogTransInfo childLogTransInfo = new LogTransInfo(logTransInfo);
        LogInfo($"Start, RenderEngine={RenderEngine.KeyWord},IsRenderBroken={RenderEngine.IsRenderBroken}", childLogTransInfo);
        RenderEngine.Exit();
        RenderEngine = new VideoRenderEngine(this);
        LogInfo($"End,RenderEngine={RenderEngine.KeyWord},IsRenderBroken={RenderEngine.IsRenderBroken}", childLogTransInfo);
    }
}
