/*
 * Renders one closed-caption entry, an avatar and a text block, inside a scrolling caption panel,
 * and keeps the avatar beside visible text while the entry is partly scrolled out of view. The
 * font size sets the per-line height used by the positioning math, and changing it re-runs
 * positioning once the control is loaded. UpdateAvatarPosition maps both elements into the parent
 * ScrollViewer's coordinates and then either collapses the avatar or pushes it down through Down,
 * which moves the avatar and the text border to the same top offset.
 */
using DranoNex;
using RoomsHost.Utils.Logger;
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls;

/// <summary>
/// ClosedCaptionItem.xaml 的交互逻辑
/// </summary>
public partial class ClosedCaptionItem : UserControl
{
    #region dependency property
    /// <summary>
    /// Defaults to Small, matching the initial _lineHeight; a changed value refreshes the line
    /// height, and repositions only when loaded, because coordinates relative to the panel are only
    /// meaningful once the control is in the visual tree.
    /// </summary>
    public static readonly DependencyProperty CcFontSizeProperty = DependencyProperty.Register("CcFontSize", typeof(ClosedCaptionsTextSize),
        typeof(ClosedCaptionItem), new PropertyMetadata(ClosedCaptionsTextSize.Small, (ss, ee) =>
        {
            var item = ss as ClosedCaptionItem;
            if (item is not null)
            {
                item.UpdateSize();
                if (item.IsLoaded)
                {
                    item.UpdateAvatarPosition();
                }
            }
        }));

    public static readonly DependencyProperty SourceProperty =
        DependencyProperty.Register("Source", typeof(CcDataItem), typeof(ClosedCaptionItem), new PropertyMetadata(null));
    #endregion

    #region Constances
    public const double SMALL_LINE_HEIGHT = 45;
    public const double MEDIUM_LINE_HEIGHT = 51;
    public const double LARGE_LINE_HEIGHT = 64;
    public const double ITEM_MARGIN = 8;
    #endregion
    private double _lineHeight = SMALL_LINE_HEIGHT;
    private ScrollViewer _parentPanel;

    /// <summary>
    /// Visible-height threshold for counting the last line as shown: Small gives 45 - 8 - 1 = 36,
    /// Medium 42, Large 55.
    /// </summary>
    private double _lastLineY => _lineHeight - ITEM_MARGIN - 1;

    #region public properties
    public ClosedCaptionsTextSize CcFontSize
    {
        get
        {
            return (ClosedCaptionsTextSize)GetValue(CcFontSizeProperty);
        }
        set
        {
            SetValue(CcFontSizeProperty, value);
        }
    }

    public CcDataItem Source
    {
        get
        {
            return (CcDataItem)GetValue(SourceProperty);
        }
        set
        {
            SetValue(SourceProperty, value);
        }
    }

    /// <summary>
    /// Set by UpdateAvatarPosition: true only when the text's bottom edge lies at least _lastLineY
    /// below the panel's top.
    /// </summary>
    public bool IsInPanel { get; private set; } = false;
    #endregion

    #region constructor
    public ClosedCaptionItem(ScrollViewer parentPanel, CcDataItem data, ClosedCaptionsTextSize fontSize)
    {
        InitializeComponent();
        // Binds the XAML to this control's own CcFontSize and Source.
        DataContext = this;
        _parentPanel = parentPanel;
        // Setting Small, the default, raises no change callback, which is consistent because
        // _lineHeight already starts at SMALL_LINE_HEIGHT; the callback would skip positioning
        // here anyway, since the control is not loaded yet.
        CcFontSize = fontSize;
        Source = data;
    }
    #endregion


    #region public Functions
    public void UpdateAvatarPosition()
    {
        var avatarDestPoint = avatar.TranslatePoint(new Point(), _parentPanel); // point postion relative to _parentPanel 
        // Bottom-right corner of the text, so its Y is how far the end of the text lies below the
        // panel's top edge.
        var textBlockDestPoint = textBlock.TranslatePoint(new Point(textBlock.ActualWidth, textBlock.ActualHeight), _parentPanel);

        Log.Instance.Debug($"[CloseCaptionItem] avatar point:{avatarDestPoint.ToString()}, textblock-rightBottom:{textBlockDestPoint} ");

        IsInPanel = false;
        if (textBlockDestPoint.Y < 0) // totally out of parentPanel
        {
            return;
        }

        if (textBlockDestPoint.Y >= _lastLineY) // 只有部分区域超出父Panel时才不隐藏,并且avatar可见才进行移动；否则就只显示文本
        {
            IsInPanel = true;
        }

        // The avatar's top is above the viewport, and the three branches below choose by how much
        // text is still visible.
        if (avatarDestPoint.Y < 0) // avatar超出了父Panel，则表示要移动avatar到textBlock最后一行 
        {
            // 判断textBlock是否超出最后一行，是则重新计算偏移量
            if (textBlockDestPoint.Y >= _lineHeight)
            {
                var h = textBlockDestPoint.Y;
                // Example with Small lines and an avatar top of 0: a visible height of 100 counts
                // as 2 lines, so a 180-high text gives an offset of 180 - 90 = 90, which places
                // the avatar on the first visible line.
                var offset = textBlock.ActualHeight - CalcLineHeight(h, _lineHeight) * _lineHeight;
                Down(offset);
            }
            else if (textBlockDestPoint.Y < _lastLineY) // 部分显示，此时hide avatar
            {
                // Less than one usable line is visible, so the avatar is hidden rather than moved.
                avatar.Visibility = Visibility.Collapsed;
                Log.Instance.Warn($"[CloseCaptionItem] Hide participant avatar, name:{Source?.DisplayName4Log}, textblock.y:{textBlockDestPoint.Y}, lastLineY:{_lastLineY}");
            }
            else // textBlockDestPoint.Y >= _lastLineY：全部显示，并且此时让avatar显示在textBlock最后一行
            {
                // Only the last line is in view, so the avatar aligns with it; for example, a
                // Small four-line text gives 180 - 45 = 135.
                var offset = textBlock.ActualHeight - _lineHeight;
                Down(offset);
            }
        }

    }

    public static double GetEachLineHight(ClosedCaptionsTextSize ccFontSize)
    {
        // Unknown enum values fall back to the Small height.
        return ccFontSize switch
        {
            ClosedCaptionsTextSize.Small => SMALL_LINE_HEIGHT,
            ClosedCaptionsTextSize.Medium => MEDIUM_LINE_HEIGHT,
            ClosedCaptionsTextSize.Large => LARGE_LINE_HEIGHT,
            _ => SMALL_LINE_HEIGHT
        };
    }
    #endregion

    #region private Functions

    /// <summary>
    /// Counts visible lines and rounds a partial line up only when its remainder reaches
    /// _lastLineY: with Small lines, 100 leaves 10 and gives 2, while 130 leaves 40 and gives 3.
    /// </summary>
    private double CalcLineHeight(double height, double eachLineHeight)
    {
        if (height % eachLineHeight < _lastLineY)
        {
            return Math.Floor(height / eachLineHeight);
        }

        return Math.Ceiling(height / eachLineHeight);
    }

    private void UpdateSize()
    {
        _lineHeight = GetEachLineHight(CcFontSize);
    }

    /// <summary>
    /// Offsets are cumulative: value is added to the avatar's current Canvas.Top, or used on its
    /// own when none is set (NaN); a move past the text's height is refused and returns false with
    /// nothing changed.
    /// </summary>
    public bool Down(double value)
    {
        var nextValue = value;
        var oldValue = Canvas.GetTop(avatar);

        if (!double.IsNaN(oldValue))
        {
            nextValue = oldValue + value;
        }

        if (nextValue > textBlock.ActualHeight)
        {
            return false; // exceeded textBlock bound
        }
        Canvas.SetTop(avatar, nextValue);
        // Keeps the text border's top in step with the avatar's offset.
        CcTextBlockBorder.Margin = new Thickness(0, nextValue, 0, 0);
        return true;
    }
    #endregion
}
