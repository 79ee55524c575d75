// Stands in for Render.Core.VideoFrame (vendor renderer): holds the latest frame that the native video sink hands over
// (I420 planes from the software decoder, or a texture handle from the hardware decoder) and tells the views showing it.
using System.Runtime.InteropServices;

namespace Render.Core;

public class VideoFrame
{
    private readonly object _lock = new object();
    private byte[] _i420;
    private int _width;
    private int _height;

    /// <summary>Raised on the caller's thread after each frame; true when the frame is a texture.</summary>
    public event EventHandler<bool> FrameUpdated;

    public void OnFrame(IntPtr y, uint yStride, IntPtr u, uint uStride, IntPtr v, uint vStride, uint width, uint height)
    {
        int w = (int)width, h = (int)height, cw = (w + 1) / 2, ch = (h + 1) / 2;
        lock (_lock)
        {
            var size = w * h + 2 * cw * ch;
            if (_i420 == null || _i420.Length != size) _i420 = new byte[size];
            CopyPlane(y, (int)yStride, w, h, 0);
            CopyPlane(u, (int)uStride, cw, ch, w * h);
            CopyPlane(v, (int)vStride, cw, ch, w * h + cw * ch);
            _width = w;
            _height = h;
        }
        FrameUpdated?.Invoke(this, false);
    }

    public void OnFrame(IntPtr texture, uint width, uint height)
    {
        lock (_lock)
        {
            _i420 = null;
            _width = (int)width;
            _height = (int)height;
        }
        FrameUpdated?.Invoke(this, true);
    }

    public void Clean()
    {
        lock (_lock)
        {
            _i420 = null;
            _width = _height = 0;
        }
    }

    /// <summary>Converts the held I420 frame to BGRA32 (BT.601); null when no such frame is held.</summary>
    public byte[] ToBgra(out int width, out int height)
    {
        lock (_lock)
        {
            width = _width;
            height = _height;
            if (_i420 == null) return null;
            int cw = (width + 1) / 2, uOffset = width * height, vOffset = uOffset + cw * ((height + 1) / 2);
            var bgra = new byte[width * height * 4];
            for (int row = 0; row < height; row++)
            {
                for (int col = 0; col < width; col++)
                {
                    int c = _i420[row * width + col] - 16;
                    int chroma = (row / 2) * cw + col / 2;
                    int d = _i420[uOffset + chroma] - 128, e = _i420[vOffset + chroma] - 128;
                    int i = (row * width + col) * 4;
                    bgra[i] = Clamp((298 * c + 516 * d + 128) >> 8);
                    bgra[i + 1] = Clamp((298 * c - 100 * d - 208 * e + 128) >> 8);
                    bgra[i + 2] = Clamp((298 * c + 409 * e + 128) >> 8);
                    bgra[i + 3] = 255;
                }
            }
            return bgra;
        }
    }

    private void CopyPlane(IntPtr source, int stride, int width, int height, int offset)
    {
        for (int row = 0; row < height; row++)
        {
            Marshal.Copy(source + row * stride, _i420, offset + row * width, width);
        }
    }

    private static byte Clamp(int value) => (byte)Math.Clamp(value, 0, 255);
}
