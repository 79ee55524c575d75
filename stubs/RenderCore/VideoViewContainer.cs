// Stands in for Render.Core.VideoViewContainer (vendor renderer view): draws the I420 frames of its VideoFrame and reports
// the first frame shown after each video start. Texture frames (hardware decoder) are reported but not drawn here.
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using RoomsHost.Utils.Logger;

namespace Render.Core;

public class VideoViewContainer : Grid
{
    public static readonly DependencyProperty VideoFrameProperty =
        DependencyProperty.Register(nameof(VideoFrame), typeof(VideoFrame), typeof(VideoViewContainer),
            new PropertyMetadata(null, (d, e) => ((VideoViewContainer)d).OnVideoFrameChanged((VideoFrame)e.OldValue, (VideoFrame)e.NewValue)));

    public VideoFrame VideoFrame
    {
        get => (VideoFrame)GetValue(VideoFrameProperty);
        set => SetValue(VideoFrameProperty, value);
    }

    /// <summary>Raised on the UI thread for the first frame shown since the last video start; true for a texture frame.</summary>
    public event EventHandler<bool> OnVideoRendered;

    private readonly Image _image = new Image { Stretch = Stretch.Uniform };
    private WriteableBitmap _bitmap;
    private int _drawPending;
    private bool _renderedReported;

    public VideoViewContainer()
    {
        Children.Add(_image);
    }

    public void SetSizeChanged(double width, double height)
    {
        if (width <= 0 || height <= 0) return;
        _image.Width = width;
        _image.Height = height;
    }

    public void SetVideoState(LogTransInfo logTransInfo, bool hasVideo)
    {
        _image.Visibility = hasVideo ? Visibility.Visible : Visibility.Hidden;
        if (!hasVideo)
        {
            _renderedReported = false;
        }
    }

    private void OnVideoFrameChanged(VideoFrame oldFrame, VideoFrame newFrame)
    {
        if (oldFrame != null) oldFrame.FrameUpdated -= VideoFrame_FrameUpdated;
        if (newFrame != null) newFrame.FrameUpdated += VideoFrame_FrameUpdated;
        _renderedReported = false;
    }

    private void VideoFrame_FrameUpdated(object sender, bool isTexture)
    {
        if (Interlocked.Exchange(ref _drawPending, 1) == 1) return;
        Dispatcher.BeginInvoke(() => Draw((VideoFrame)sender, isTexture));
    }

    private void Draw(VideoFrame frame, bool isTexture)
    {
        Interlocked.Exchange(ref _drawPending, 0);
        if (frame != VideoFrame) return;
        if (!isTexture)
        {
            var pixels = frame.ToBgra(out int width, out int height);
            if (pixels == null || width <= 0 || height <= 0) return;
            if (_bitmap == null || _bitmap.PixelWidth != width || _bitmap.PixelHeight != height)
            {
                _bitmap = new WriteableBitmap(width, height, 96, 96, PixelFormats.Bgra32, null);
                _image.Source = _bitmap;
            }
            _bitmap.WritePixels(new Int32Rect(0, 0, width, height), pixels, width * 4, 0);
        }
        if (!_renderedReported)
        {
            _renderedReported = true;
            OnVideoRendered?.Invoke(this, isTexture);
        }
    }
}
