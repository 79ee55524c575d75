using System.Windows;
using System.Windows.Media;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.QrCodeGenerator;

namespace RoomsHost.UserControls.HomeContent.ContentControls
{
    /// <summary>
    /// Draws the QR code of QrCodeContent: a dark square per dark module on a light ground with a
    /// four-module margin. Large mode is used when the code has the panel to itself.
    /// </summary>
    public class JoinMeetingQrCode : FrameworkElement
    {
        /// <summary>
        /// The margin is four modules on every side, so a 21-module code is drawn on a 29-module
        /// square.
        /// </summary>
        private const int QuietZone = 4;
        private const double SmallSize = 128;
        private const double LargeSize = 200;

        public static readonly DependencyProperty QrCodeContentProperty =
            DependencyProperty.Register(nameof(QrCodeContent), typeof(string), typeof(JoinMeetingQrCode),
                new PropertyMetadata(string.Empty, (d, e) => ((JoinMeetingQrCode)d).Encode()));

        public static readonly DependencyProperty IsLargeModeProperty =
            DependencyProperty.Register(nameof(IsLargeMode), typeof(bool), typeof(JoinMeetingQrCode),
                new PropertyMetadata(false, (d, e) => ((JoinMeetingQrCode)d).UpdateSize()));

        private QrCode _qrCode;

        public JoinMeetingQrCode()
        {
            // The default IsLargeMode of false never raises the changed callback, so the small
            // size is set here.
            UpdateSize();
        }

        public string QrCodeContent
        {
            get => (string)GetValue(QrCodeContentProperty);
            set => SetValue(QrCodeContentProperty, value);
        }

        public bool IsLargeMode
        {
            get => (bool)GetValue(IsLargeModeProperty);
            set => SetValue(IsLargeModeProperty, value);
        }

        private void UpdateSize()
        {
            Width = Height = IsLargeMode ? LargeSize : SmallSize;
        }

        private void Encode()
        {
            // The old code is cleared first, so empty or unencodable content draws nothing rather
            // than the previous code.
            _qrCode = null;
            if (!string.IsNullOrEmpty(QrCodeContent))
            {
                try
                {
                    _qrCode = QrCode.EncodeText(QrCodeContent);
                }
                catch (ArgumentException ex)
                {
                    // Only ArgumentException is caught. It is logged, and the control stays blank.
                    Log.Instance.Error($"JoinMeetingQrCode,content not encoded,{ex.Message}");
                }
            }
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            if (_qrCode == null)
            {
                return;
            }
            // The code is drawn as a square sized by the smaller side, anchored at the top left.
            double side = Math.Min(ActualWidth, ActualHeight);
            // For example, at the small size a 21-module code gets 128 / (21 + 8) ≈ 4.41 units per
            // module.
            double module = side / (_qrCode.Size + QuietZone * 2);
            drawingContext.DrawRectangle(Brushes.White, null, new Rect(0, 0, side, side));
            // All dark modules go into one frozen geometry, drawn with a single call instead of
            // one per module.
            var dark = new StreamGeometry();
            using (var context = dark.Open())
            {
                for (int y = 0; y < _qrCode.Size; y++)
                {
                    for (int x = 0; x < _qrCode.Size; x++)
                    {
                        if (_qrCode.GetModule(x, y))
                        {
                            double left = (x + QuietZone) * module;
                            double top = (y + QuietZone) * module;
                            // Each module is a filled, closed figure. No pen is used, so the
                            // segments are not stroked.
                            context.BeginFigure(new Point(left, top), true, true);
                            context.PolyLineTo(new[] { new Point(left + module, top), new Point(left + module, top + module), new Point(left, top + module) }, false, false);
                        }
                    }
                }
            }
            dark.Freeze();
            drawingContext.DrawGeometry(Brushes.Black, null, dark);
        }
    }
}
