/*
 * Provides the layer window that hosts video rendering, with a render pool owned by the form and
 * one optional full-size host control for webinar attendee video. The pool is created in the
 * constructor, initialized the first time the form is shown, and cleaned through Clean.
 * SetRenderControlBounds applies rounded corners and bounds to a render control.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Common.Interfaces;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.Pool;
using RoomsHost.Utils.Render.VideoViewPorts;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace RoomsHost.Utils.Render.Layers;

public class VideoRenderLayerForm : BaseLayerForm
{
    public RenderPool RenderPool { get; }
    public VideoRenderLayerForm(string deviceId) : base(deviceId)
    {
        RenderPool = new RenderPool(this);
    }

    #region 演示者/webinar参会者视频区

    private readonly Control _webinarAttendeeVideoHost = new();

    /// <summary>
    /// Reading Control.Handle creates the host's native window if it has none yet, even before the
    /// host is added to Controls.
    /// </summary>
    public nint WebinarAttendeeVideoHostHandle => _webinarAttendeeVideoHost.Handle;

    /// <summary>
    /// Repeated calls have no effect while the host is present. Dock Fill together with
    /// BringToFront puts the host over every other child control.
    /// </summary>
    public void InitWebinarAttendeeVideoHost()
    {
        LogInfo("Start");
        if (Controls.Contains(_webinarAttendeeVideoHost))
        {
            LogInfo("Return");
            return;
        }

        _webinarAttendeeVideoHost.BackColor = ColorTranslator.FromHtml("#FF1A1A1A");
        _webinarAttendeeVideoHost.Dock = DockStyle.Fill;
        Controls.Add(_webinarAttendeeVideoHost);
        _webinarAttendeeVideoHost.BringToFront();
        LogInfo("End");
    }

    /// <summary>
    /// Removal only detaches the control; the same instance is reused by the next
    /// InitWebinarAttendeeVideoHost.
    /// </summary>
    public void CleanWebinarAttendeeVideoHost()
    {
        LogInfo("Start");
        if (!Controls.Contains(_webinarAttendeeVideoHost))
        {
            LogInfo("Return");
            return;
        }

        Controls.Remove(_webinarAttendeeVideoHost);
        LogInfo("End");
    }
    #endregion
    #region 绘制设置

    /// <summary>
    /// A null renderControl only produces the two log lines. The rounded corners are applied before
    /// the bounds.
    /// </summary>
    public void SetRenderControlBounds(LogTransInfo logTransInfo, BaseRenderControl renderControl, Rectangle rect, int borderRadius)
    {
        var logTransInfo4Clone = new LogTransInfo(logTransInfo);
        LogInfo($"Start,{renderControl?.KeyWord},rect={rect},borderRadius={borderRadius}", logTransInfo4Clone);

        //设置圆角
        renderControl?.UpdateRoundedCorners(borderRadius);
        //设置边界
        renderControl?.SetBounds(rect);

        LogInfo("End", logTransInfo4Clone);
    }
    #endregion
    /// <summary>
    /// Runs on the first show only, so the pool is not initialized on a form that is never shown.
    /// </summary>
    protected override void OnFirstLoaded(LogTransInfo logTransInfo)
    {
        RenderPool.Init(logTransInfo);
    }

    protected override void OnInitialize(LogTransInfo logTransInfo)
    {
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        RenderPool.Clean(logTransInfo);
    }
}
