/*
 * Holds the size and screen placement of a file-sharing thumbnail and tells its owner when either
 * one changes. UpdateSize maps an icon size to a fixed width and height. UpdatePosition maps a
 * corner, or Hide, to horizontal and vertical alignment plus a margin from that corner. Both skip
 * all work when the input equals the current value. They write every derived property first and
 * only then invoke the callback, so a handler reading Width, Height, Margin or the alignments sees
 * the new values. The callback receives the call's own LogTransInfo, so its log lines join the
 * same trace.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using System;
using System.Windows;

namespace RoomsHost.Common.Models;

/// <summary>
/// 文件共享缩略图属性
/// </summary>
public class ThumbnailLocationEntity : RoomsBaseClass
{
    /// <summary>
    /// Called after each effective size or position change; it may be null, which the ?.Invoke
    /// calls allow.
    /// </summary>
    private readonly Action<LogTransInfo> _onSizeOrLocationChanged;

    private readonly double ThumbnailNormalWidth = 268;
    private readonly double ThumbnailNormalHeight = 150;
    private readonly double ThumbnailLargeWidth = 368;
    private readonly double ThumbnailLargeHeight = 207;

    /// <summary>
    /// Margins are measured from the corner the thumbnail is aligned to; the bottom gap (60) is
    /// larger than the top gap (16).
    /// </summary>
    private readonly double MarginHorizontal = 16;
    private readonly double MarginVerticalTop = 16;
    private readonly double MarginVerticalBottom = 60;

    private Thickness _leftTopMagin;
    private Thickness _leftBottomMagin;
    private Thickness _rightTopMagin;
    private Thickness _rightBottomMagin;
    private Thickness _hideMagin;

    public ThumbnailLocationEntity(Action<LogTransInfo> onSizeOrLocationChanged)
    {
        _onSizeOrLocationChanged = onSizeOrLocationChanged;
        Size = DranoNex.EIconSize.eIconSmall;
        // Position is assigned directly here, so Margin and the alignments keep their default
        // values until UpdatePosition is called with a position other than Hide.
        Position = ThumbnailPosition.Hide;
        Width = ThumbnailNormalWidth;
        Height = ThumbnailNormalHeight;
        // Thickness takes left, top, right, bottom, so only the two sides touching the chosen
        // corner are non-zero; e.g. right-bottom leaves 16 from the right edge and 60 from the
        // bottom.
        _leftTopMagin = new Thickness(MarginHorizontal, MarginVerticalTop, 0d, 0d);
        _leftBottomMagin = new Thickness(MarginHorizontal, 0d, 0d, MarginVerticalBottom);
        _rightTopMagin = new Thickness(0d, MarginVerticalTop, MarginHorizontal, 0d);
        _rightBottomMagin = new Thickness(0d, 0d, MarginHorizontal, MarginVerticalBottom);
        // With Left/Top alignment, a -1000,-1000 margin moves the thumbnail off the visible area
        // instead of removing it.
        _hideMagin = new Thickness(-1000, -1000, 0, 0);
    }

    /// <summary>
    /// 自身宽
    /// </summary>
    public double Width { get; private set; }

    /// <summary>
    /// 自身高
    /// </summary>
    public double Height { get; private set; }

    /// <summary>
    /// 自身图标大小
    /// </summary>
    public DranoNex.EIconSize Size { get; private set; }

    /// <summary>
    /// 位置
    /// </summary>
    public ThumbnailPosition Position { get; private set; }

    /// <summary>
    /// 边距
    /// </summary>
    public Thickness Margin { get; private set; }

    /// <summary>
    /// 对齐方式(水平)
    /// </summary>
    public HorizontalAlignment HorizontalAlignment { get; private set; }

    /// <summary>
    /// 对齐方式(垂直)
    /// </summary>
    public VerticalAlignment VerticalAlignment { get; private set; }

    public void UpdateSize(LogTransInfo logTransInfo, DranoNex.EIconSize size)
    {
        LogTransInfo currentTransInfo = new(logTransInfo);
        LogInfo($"Start,Input={size}", logTransInfo: currentTransInfo);

        // Unchanged input returns early, so the callback fires only on a real change.
        if (Size == size)
        {
            LogInfo($"Return,No change,Current={Size}", logTransInfo: currentTransInfo);
            return;
        }

        Size = size;
        // An EIconSize other than small or big is stored in Size but leaves Width and Height as
        // they were.
        switch (Size)
        {
            case DranoNex.EIconSize.eIconSmall:
                Width = ThumbnailNormalWidth;
                Height = ThumbnailNormalHeight;
                break;
            case DranoNex.EIconSize.eIconBig:
                Width = ThumbnailLargeWidth;
                Height = ThumbnailLargeHeight;
                break;
        }
        _onSizeOrLocationChanged?.Invoke(currentTransInfo);
        LogInfo($"End,Current={Size}", logTransInfo: currentTransInfo);
    }

    public void UpdatePosition(LogTransInfo logTransInfo, ThumbnailPosition position)
    {
        LogTransInfo currentTransInfo = new(logTransInfo);
        LogInfo($"Start,Input={position}", logTransInfo: currentTransInfo);

        // Same early return as UpdateSize: no callback when the position is already current.
        if (Position == position)
        {
            LogInfo($"Return,No change,Current={Position}", logTransInfo: currentTransInfo);
            return;
        }

        Position = position;
        switch (Position)
        {
            case ThumbnailPosition.Hide:
                HorizontalAlignment = HorizontalAlignment.Left;
                VerticalAlignment = VerticalAlignment.Top;
                Margin = _hideMagin;
                break;

            case ThumbnailPosition.LeftTop:
                HorizontalAlignment = HorizontalAlignment.Left;
                VerticalAlignment = VerticalAlignment.Top;
                Margin = _leftTopMagin;
                break;

            case ThumbnailPosition.LeftBottom:
                HorizontalAlignment = HorizontalAlignment.Left;
                VerticalAlignment = VerticalAlignment.Bottom;
                Margin = _leftBottomMagin;
                break;

            case ThumbnailPosition.RightTop:
                HorizontalAlignment = HorizontalAlignment.Right;
                VerticalAlignment = VerticalAlignment.Top;
                Margin = _rightTopMagin;
                break;

            case ThumbnailPosition.RightBottom:
                HorizontalAlignment = HorizontalAlignment.Right;
                VerticalAlignment = VerticalAlignment.Bottom;
                Margin = _rightBottomMagin;
                break;
        }
        _onSizeOrLocationChanged?.Invoke(currentTransInfo);
        LogInfo($"End,Current={Position}", logTransInfo: currentTransInfo);
    }
}
