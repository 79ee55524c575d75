/*
 * Loads image files into frozen WPF bitmaps and brushes, and letterboxes a bitmap into a fixed
 * pixel size. GetImageBrushByFile builds on GetBitmapImageByFile. Both report failure by logging
 * and returning null instead of throwing. FitImage scales an image uniformly so it fits inside the
 * target box, centres it on a new canvas, and leaves the rest of the canvas untouched.
 */
using Microsoft.Win32;
using RoomsHost.Utils.Logger;
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace RoomsHost.Utils
{
    public class ImageUtil
    {
        /// <summary>
        /// Get bitmap image by file.
        /// </summary>
        /// <param name="imagePath">image path.</param>
        /// <param name="errorDelete">error image delete switch.</param>
        /// <returns>The loaded image, or null on failure.</returns>
        public static BitmapImage GetBitmapImageByFile(string imagePath, bool errorDelete = false)
        {
            // Null, empty or missing paths are rejected before any read. The log text says the
            // path was empty even when the file just does not exist.
            if (string.IsNullOrEmpty(imagePath) || !File.Exists(imagePath))
            {
                Log.Instance.Error($"ImageUtil,Bitmap Load Error,Path=string.Empty,Return NULL");
                return null;
            }

            try
            {
                var result = new BitmapImage();
                result.BeginInit();
                // OnLoad makes EndInit decode the whole image, which lets the memory stream be
                // disposed at the end of the using block without losing the pixels.
                result.CacheOption = BitmapCacheOption.OnLoad;
                // Reading all bytes first means the file handle is already closed before decoding
                // starts.
                using (Stream stream = new MemoryStream(File.ReadAllBytes(imagePath)))
                {
                    result.StreamSource = stream;
                    result.EndInit();
                    // Freezing makes the bitmap read-only, so a bitmap loaded on a worker thread
                    // can be used from other threads, such as the UI thread.
                    result.Freeze();
                }

                return result;
            }
            catch (Exception ex)
            {
                Log.Instance.Error($"ImageUtil GetBitmapImageByFile throw exception:\r\n " + ex.ToString());

                // With errorDelete set, a file that fails to decode is removed. A failed delete is
                // only logged, and null is still returned.
                if (errorDelete)
                {
                    try
                    {
                        File.Delete(imagePath);
                        Log.Instance.Warn($"ImageUtil delete image file-[" + imagePath + "] Success!");
                    }
                    catch (Exception ee)
                    {
                        Log.Instance.Error($"ImageUtil delete image file-[" + imagePath + "] Error:" + ee.ToString());
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Get image brush by file.
        /// </summary>
        /// <param name="imagePath">image path.</param>
        /// <param name="errorDelete">error image delete switch.</param>
        /// <returns>The image brush, or null on failure.</returns>
        public static ImageBrush GetImageBrushByFile(string imagePath, bool errorDelete = false)
        {
            if (string.IsNullOrEmpty(imagePath) || !File.Exists(imagePath))
            {
                Log.Instance.Error("ImageUtil,Bitmap Load Error,Path=string.Empty,Return NULL");
                return null;
            }

            try
            {
                var result = new ImageBrush();
                result.Stretch = Stretch.UniformToFill;
                // errorDelete is passed through, so the inner call deletes an undecodable file. A
                // null result returns here, before anything is assigned or frozen.
                var target = GetBitmapImageByFile(imagePath, errorDelete);
                if (target == null)
                {
                    return null;
                }

                result.ImageSource = target;
                result.Freeze();

                return result;
            }
            catch (Exception ex)
            {
                Log.Instance.Error($"ImageUtil GetImageBrushByFile throw exception:\r\n " + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// 等比缩放图片，
        /// 用指定宽高将其围起来，
        /// 图片居中，空白处留空.
        /// </summary>
        public static BitmapSource FitImage(BitmapSource input, int width, int height)
        {
            // Input that is already the target size is returned as it is, without format
            // conversion. Any other size gives a new writable bitmap, or null on failure.
            if (input.PixelWidth == width && input.PixelHeight == height)
            {
                return input;
            }

            WriteableBitmap output = null;
            try
            {
                if (input.Format != PixelFormats.Bgra32 || input.Format != PixelFormats.Pbgra32)
                {
                    input = new FormatConvertedBitmap(input, PixelFormats.Bgra32, null, 0);
                }

                // 最大填充矩阵
                var scale = Math.Min((double)width / input.PixelWidth, (double)height / input.PixelHeight);
                // 居中计算
                var offsetX = (int)Math.Round((width - (input.PixelWidth * scale)) / 2);
                // Example: a 200x100 input fitted into 100x100 gives scale = min(0.5, 1.0) = 0.5,
                // a 100x50 scaled image, offsetX 0 and offsetY round(50 / 2) = 25.
                var offsetY = (int)Math.Round((height - (input.PixelHeight * scale)) / 2);

                var trans = new ScaleTransform(scale, scale);

                var transed = new TransformedBitmap(input, trans);
                // Bytes per row of the scaled image. With a 32-bit format this is four bytes per
                // pixel.
                var stride = transed.PixelWidth * (transed.Format.BitsPerPixel / 8);

                // The canvas takes the converted input's format and DPI, so the copied rows match
                // its layout.
                output = new WriteableBitmap(width, height, input.DpiX, input.DpiY, input.Format, BitmapPalettes.Gray16);
                var pixels = new byte[transed.PixelHeight * stride];

                transed.CopyPixels(pixels, stride, 0);
                // The source rectangle covers the whole scaled image, and offsetX and offsetY set
                // where it lands, which centres it in the canvas.
                output.WritePixels(new Int32Rect(0, 0, transed.PixelWidth, transed.PixelHeight), pixels, stride, offsetX, offsetY);
            }
            catch (Exception ex)
            {
                Log.Instance.Error($"ImageUtil FitImage throw exception:\r\n " + ex.ToString());
                output = null;
            }

            return output;
        }
    }
}
