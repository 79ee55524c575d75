/*
 * Holds the design size, design DPI and stretch mode that a floating view is laid out with, and
 * recomputes them when its hosting window is positioned. SetPosition reads the auto-adjust flag
 * from CacheHelper, asks WindowManager to convert the pixel size and DPI into design values, and
 * picks the stretch mode from the flag. Only then does it raise DesignDpiChanged, so listeners see
 * every value already updated.
 */
using RoomsHost.Utils;
using RoomsHost.Utils.Windows;
using RoomsHost.Views.Bases;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Media;

namespace RoomsHost.UserControls.Floating
{
    public abstract class FloatingContent : RoomsUserControl
    {
        /// <summary>
        /// These stay NaN until SetPosition first runs, so a NaN design size means the content has
        /// not been positioned yet.
        /// </summary>
        private double _designHeight = double.NaN;
        private double _designWidth = double.NaN;
        private double _designDpi = double.NaN;
        private Stretch _stretch;
        private bool _isEnableAutoAdjustResolution;

        public event EventHandler<double> DesignDpiChanged;

        /// <summary>
        /// 设计宽度
        /// </summary>
        public double DesignWidth
        {
            get { return _designWidth; }
            set { OnPropertyChanged(ref _designWidth, value); }
        }

        /// <summary>
        /// 设计高度
        /// </summary>
        public double DesignHeight
        {
            get { return _designHeight; }
            set { OnPropertyChanged(ref _designHeight, value); }
        }

        /// <summary>
        /// 设计DPI
        /// </summary>
        public double DesignDpi
        {
            get { return _designDpi; }
            set { OnPropertyChanged(ref _designDpi, value); }
        }

        /// <summary>
        /// 缩放方式
        /// </summary>
        public Stretch Stretch
        {
            get { return _stretch; }
            set { OnPropertyChanged(ref _stretch, value); }
        }

        /// <summary>
        /// 是否开启自适应分辨率
        /// </summary>
        public bool IsEnableAutoAdjustResolution
        {
            get {   return _isEnableAutoAdjustResolution; }
            set {  OnPropertyChanged(ref _isEnableAutoAdjustResolution, value); }
        }

        /// <summary>
        /// 设置位置
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="dpiValue"></param>
        public void SetPosition(int width, int height, int dpiValue)
        {
            LogInfo("Start");

            IsEnableAutoAdjustResolution = CacheHelper.Instance.IsEnableAutoAdjustResolution;
            WindowManager.Instance.CalculateDesignSize(width, height, dpiValue, out var d, out var d2, out var d3);
            DesignWidth = d;
            DesignHeight = d2;
            DesignDpi = d3;
            // With auto-adjust on, the content is drawn at its design size without scaling
            // (Stretch.None); otherwise it is scaled uniformly to fit, keeping its aspect ratio.
            if (IsEnableAutoAdjustResolution)
            {
                Stretch = Stretch.None;
            }
            else
            {
                Stretch = Stretch.Uniform;
            }

            // This is raised last, after every property has been assigned, with the newly computed
            // DPI as its argument.
            DesignDpiChanged?.Invoke(this, DesignDpi);

            LogInfo("End");
        }
    }
}
