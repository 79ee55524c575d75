using Ixvalin;
using RoomsHost.Common.Enums;
using System.Windows;
using System.Windows.Media;

namespace RoomsHost.UserControls;

/// <summary>
/// Small drawing of a layout mode: the screen with its video tiles and shared content, and the
/// self-view thumbnail in its corner when it is shown.
/// </summary>
public class LayoutThumbnail : FrameworkElement
{
    /// <summary>
    /// Each of these properties is AffectsRender, so a change redraws the thumbnail.
    /// </summary>
    public static readonly DependencyProperty ModeProperty =
        DependencyProperty.Register(nameof(Mode), typeof(LayoutModeEnum), typeof(LayoutThumbnail),
            new FrameworkPropertyMetadata(LayoutModeEnum.Gallery, FrameworkPropertyMetadataOptions.AffectsRender));

    public static readonly DependencyProperty ShowThumbnailProperty =
        DependencyProperty.Register(nameof(ShowThumbnail), typeof(bool), typeof(LayoutThumbnail),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));

    public static readonly DependencyProperty ThumbnailPositionProperty =
        DependencyProperty.Register(nameof(ThumbnailPosition), typeof(EIconPosition), typeof(LayoutThumbnail),
            new FrameworkPropertyMetadata(EIconPosition.Default, FrameworkPropertyMetadataOptions.AffectsRender));

    public static readonly DependencyProperty ThumbnailSizeProperty =
        DependencyProperty.Register(nameof(ThumbnailSize), typeof(EIconSize), typeof(LayoutThumbnail),
            new FrameworkPropertyMetadata(EIconSize.Default, FrameworkPropertyMetadataOptions.AffectsRender));

    private static readonly Brush ScreenBrush = new SolidColorBrush(Color.FromRgb(0x2f, 0x2f, 0x2f));
    private static readonly Brush TileBrush = new SolidColorBrush(Color.FromRgb(0x5a, 0x5a, 0x5a));
    private static readonly Brush ContentBrush = new SolidColorBrush(Color.FromRgb(0x18, 0x82, 0xfc));
    private static readonly Brush ThumbnailBrush = Brushes.White;

    public LayoutModeEnum Mode
    {
        get => (LayoutModeEnum)GetValue(ModeProperty);
        set => SetValue(ModeProperty, value);
    }

    public bool ShowThumbnail
    {
        get => (bool)GetValue(ShowThumbnailProperty);
        set => SetValue(ShowThumbnailProperty, value);
    }

    public EIconPosition ThumbnailPosition
    {
        get => (EIconPosition)GetValue(ThumbnailPositionProperty);
        set => SetValue(ThumbnailPositionProperty, value);
    }

    public EIconSize ThumbnailSize
    {
        get => (EIconSize)GetValue(ThumbnailSizeProperty);
        set => SetValue(ThumbnailSizeProperty, value);
    }

    protected override void OnRender(DrawingContext dc)
    {
        double w = ActualWidth;
        double h = ActualHeight;
        // Before the first layout the size is zero, and nothing is drawn.
        if (w <= 0 || h <= 0)
        {
            return;
        }
        dc.DrawRectangle(ScreenBrush, null, new Rect(0, 0, w, h));
        // The gap scales with the width. A 120-wide thumbnail has a 2-unit gap, which leaves 1
        // unit on each side of every tile.
        double gap = w / 60;
        switch (Mode)
        {
            case LayoutModeEnum.Gallery:
                for (int row = 0; row < 2; row++)
                {
                    for (int col = 0; col < 2; col++)
                    {
                        // Gallery is drawn as a 2×2 grid of equal tiles.
                        dc.DrawRectangle(TileBrush, null, Tile(col * w / 2, row * h / 2, w / 2, h / 2, gap));
                    }
                }
                break;
            case LayoutModeEnum.Filmstrip:
                // The speaker fills the top three quarters, and four strip tiles fill the bottom
                // quarter. ContentWithFilmstrip has the same shape in the content colour.
                dc.DrawRectangle(TileBrush, null, Tile(0, 0, w, h * 0.75, gap));
                DrawStrip(dc, 0, h * 0.75, w, h * 0.25, gap);
                break;
            case LayoutModeEnum.ContentOnly:
                dc.DrawRectangle(ContentBrush, null, Tile(0, 0, w, h, gap));
                break;
            case LayoutModeEnum.ContentWithSpeaker:
                dc.DrawRectangle(ContentBrush, null, Tile(0, 0, w * 0.75, h, gap));
                // The speaker tile sits in the right quarter, a quarter of the height tall.
                dc.DrawRectangle(TileBrush, null, Tile(w * 0.75, 0, w * 0.25, h * 0.25, gap));
                break;
            case LayoutModeEnum.ContentWithFilmstrip:
                dc.DrawRectangle(ContentBrush, null, Tile(0, 0, w, h * 0.75, gap));
                DrawStrip(dc, 0, h * 0.75, w, h * 0.25, gap);
                break;
            default:
                // A mode with no case of its own is drawn as one full tile.
                dc.DrawRectangle(TileBrush, null, Tile(0, 0, w, h, gap));
                break;
        }
        if (ShowThumbnail)
        {
            // Only LARGE gives 30 %; any other size gives 20 %.
            double scale = ThumbnailSize == EIconSize.LARGE ? 0.3 : 0.2;
            double tw = w * scale;
            double th = h * scale;
            // Positions not named in these tests count as right or bottom.
            bool left = ThumbnailPosition is EIconPosition.LEFT_TOP or EIconPosition.LEFT_BOTTOM;
            bool top = ThumbnailPosition is EIconPosition.LEFT_TOP or EIconPosition.RIGHT_TOP;
            // The self-view is drawn last, over the layout.
            dc.DrawRectangle(ThumbnailBrush, null, Tile(left ? 0 : w - tw, top ? 0 : h - th, tw, th, gap));
        }
    }

    private static void DrawStrip(DrawingContext dc, double x, double y, double w, double h, double gap)
    {
        for (int i = 0; i < 4; i++)
        {
            dc.DrawRectangle(TileBrush, null, Tile(x + i * w / 4, y, w / 4, h, gap));
        }
    }

    private static Rect Tile(double x, double y, double w, double h, double gap)
    {
        // Max(0, …) keeps a tile smaller than the gap at zero size, because Rect throws on a
        // negative width or height. For example, x 0, width 60 and gap 2 give Rect(1, …, 58, …).
        return new Rect(x + gap / 2, y + gap / 2, System.Math.Max(0, w - gap), System.Math.Max(0, h - gap));
    }
}
