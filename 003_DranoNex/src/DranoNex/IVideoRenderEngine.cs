using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DranoNex;

/// <summary>
/// Native video renderer drawing into one window: frames arrive through the sink returned by
/// getVideoFrameNativeSink, and IVideoRenderEngineSink hears when video was rendered or failed.
/// The shared indicator images, fonts and layout are loaded once by globalInit.
/// </summary>
public interface IVideoRenderEngine
{
    void init(long hwnd, int argbBgColor, string fontFamily);
    void clean();
    void addSink(IVideoRenderEngineSink sink);
    void removeSink(IVideoRenderEngineSink sink);
    [return: MarshalAs(UnmanagedType.U1)]
    bool getIsRenderBroken();
    void setVideoState([MarshalAs(UnmanagedType.U1)] bool hasVideo);
    void setBgColor(int argbBgColor);
    void setFps(int fps);
    void onDpiChanged(float dpi);
    void flipHorizontally([MarshalAs(UnmanagedType.U1)] bool needFlip);
    void setIndicatorAreaLength(EIndicatorAreaStretchMode mode, int length);
    [return: MarshalAs(UnmanagedType.U1)]
    bool setParticipantName(string name, RenderFontInfo fontInfo);
    void clearScreen();
    void invalidate();
    void onWndSizeChanged();
    void setTransToken(string transToken);
    void updateReuseTexture([MarshalAs(UnmanagedType.U1)] bool reuseTexture);
    void captureFrame(string saveDir);
    IVideoFrameNativeSink getVideoFrameNativeSink();
    void enableMockRenderException();

    static IVideoRenderEngine createInstance() => NativeCore.Core.Create<IVideoRenderEngine>();

    /// <summary>Loads the indicator images, fonts and layout that every render engine shares.</summary>
    static void globalInit(List<RenderIndicatorInfo> indicators, List<string> fontPaths, RenderLayoutConfigInfo layoutConfig, RenderConfigInfo config)
        => NativeCore.Core.Instance<NativeCore.INativeVideoRenderGlobals>().globalInit(indicators, fontPaths, layoutConfig, config);

    static void globalFree() => NativeCore.Core.Instance<NativeCore.INativeVideoRenderGlobals>().globalFree();
}
