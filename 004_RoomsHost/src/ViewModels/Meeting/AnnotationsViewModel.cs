/*
 * Turns annotation commands from a model obtained through the controller into WPF drawings. Model
 * layer i maps to an AnnotationLayer at the same index, and that layer replays new commands into
 * one AnnotationDrawing per tag. Each drawing builds a smoothed path and a name label. Controller
 * events drive the flow: new data and reload run Update, which reads only unconsumed commands, and
 * invalidate starts a timed fade for one tag in every layer. Rendering happens when each layer's
 * Draw gets a DrawingContext, a millisecond time and the container and canvas sizes. Faded tags
 * are found through Invalidated and removed with RemoveByTags and RemoveTags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using DranoNex;
using DranoNex.ViewModels;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.UIControllers;
using RoomsHost.I18N;
using RoomsHost.UserControls.Annotations;
using RoomsHost.Utils;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Extension;
using RoomsHost.Utils.Logger;
using Thickness = System.Windows.Thickness;

namespace RoomsHost.ViewModels.Meeting;

/// <summary>
/// Owns the layer list and the cached model; Update, Reload, Relayout and Invalidate all end by
/// raising VisualInvalidated when they reach the layers.
/// </summary>
public class AnnotationsViewModel : ViewModelBase<UIAnnotationController>
{
    /// <summary>
    /// Command type codes as returned by getType; ConsumeCommand acts on codes 2 to 5, and its
    /// switch ignores any other code.
    /// </summary>
    private const int TYPE_MOVE_TO = 2;
    private const int TYPE_LINE_TO = 3;
    private const int TYPE_LINE_STROKE = 4;
    private const int TYPE_SET_COLOR_BY_VALUE = 5;
    private const int TYPE_AUTHOR_CALLOUT = 6;
    private const int TAG_LOCAL_USER = -1;
    /// <summary>
    /// Cached by LoadedModel once the controller returns one, and cleared in OnClean.
    /// </summary>
    private IAnnotationsViewModel? _annotationsModel;

    /// <summary>
    /// Index i holds the state for model layer i; Update only appends, so the list does not shrink
    /// if the model later reports fewer layers.
    /// </summary>
    private readonly List<AnnotationLayer> _drawingLayers = new();

    public IReadOnlyList<AnnotationLayer> DrawingLayers => _drawingLayers;

    /// <summary>
    /// Raised at the end of Update and Invalidate with that call's LogTransInfo, and set to null in
    /// OnClean so subscribers are released.
    /// </summary>
    public event EventHandler<LogTransInfo>? VisualInvalidated;

    private const int NAME_MAX_SIZE = 36;

    private const string NAME_MAX_SIZE_END = "...";

    /// <summary>
    /// Keeps the first NAME_MAX_SIZE characters and appends the ellipsis, so a 40-character name
    /// becomes its first 36 characters plus "...", 39 in all. Null becomes empty. A blank non-null
    /// name is returned unchanged, and Draw then skips the label.
    /// </summary>
    private static string CheckNameMaxSize(string name)
    {
        if (string.IsNullOrWhiteSpace(name) || name.Length <= NAME_MAX_SIZE)
        {
            return name ?? string.Empty;
        }

        return name[..NAME_MAX_SIZE] + NAME_MAX_SIZE_END;
    }

    /// <summary>
    /// Holds one tag's stroke path, pending points and label, plus the fade state started by
    /// Invalidate.
    /// </summary>
    private class AnnotationDrawing : RoomsBaseClass
    {
        private readonly AnnotationsPathHelper _annotationsPathHelper = new();

        /// <summary>
        /// Pending points for smoothing; after each AddPoint at most two remain, because a third
        /// one produces a curve segment and the oldest is dropped.
        /// </summary>
        private readonly List<Point> _points = new();

        private const double LINE_WIDTH = 3.0;
        /// <summary>
        /// Weights for the curve joints in AddPoint; each pair sums to 1, so every joint lies on
        /// the segment between two pending points.
        /// </summary>
        private const double KA = 0.6;
        private const double KB = 0.4;
        private const double TEXT_VERTICAL_PADDING = 8;
        private const double TEXT_HORIZONTAL_PADDING = 12;
        private const double TEXT_MARGIN = 10;

        private readonly string _text;
        private readonly Typeface _textTypeface;
        private readonly SolidColorBrush _textBackgroundBrush = new();
        private readonly SolidColorBrush _textBrush = new();

        public readonly int color;
        public readonly long tag;

        private float _animationInterval;
        /// <summary>
        /// Fade start time in milliseconds, set by Invalidate; null when no fade is running.
        /// </summary>
        private long? _invalidateStartTs;

        private float _alpha = 1f;
        /// <summary>
        /// Which side of the last point the label sits on; the anchors are kept between frames, so
        /// the label stays on one side until it would leave the canvas.
        /// </summary>
        private bool _anchorBottom = true;
        private bool _anchorRight = true;

        private LogTransInfo _logTransInfo = new();
        /// <summary>
        /// Collects per-frame alpha text during a fade; IsInvalidateComplete logs and empties it
        /// once alpha is 0, and Invalidate empties it when a fade starts.
        /// </summary>
        private StringBuilder _alphaHistory = new("Alpha History Values:");

        private float Alpha
        {
            get => _alpha;
            set
            {
                // One assignment updates the text, background and pen brushes, so the label and
                // the stroke fade together.
                _alpha = value;
                _textBackgroundBrush.Opacity = _alpha;
                _textBrush.Opacity = _alpha;
                _annotationsPathHelper.Pen.Brush.Opacity = _alpha;
                LogDebug($"tag: {tag}, Alpha: {Alpha}", _logTransInfo);
            }
        }

        internal AnnotationDrawing(int color, long tag, string displayName)
        {
            this.color = color;
            this.tag = tag;
            // The label text is truncated once here and is not changed afterwards.
            _text = CheckNameMaxSize(displayName);
            FontFamily fontFamily = ResourceUtil.GetFontFamilyResource(FontFamilyResourceKey.DefaultFontFamilKeyBold);
            _textTypeface = new Typeface(fontFamily, FontStyles.Normal, FontWeights.Bold, FontStretches.Normal);
            _textBrush.Color = ResourceUtil.GetSolidColorBrushResource(SolidColorBrushResourceKey.ColorWhite).Color;
            _textBackgroundBrush.Color = ResourceUtil.GetSolidColorBrushResource(SolidColorBrushResourceKey.ColorPrimaryBase).Color;
        }

        internal void Draw(DrawingContext drawingContext, long time, Size containerSize, Size canvasSize, LogTransInfo logTransInfo)
        {
            // Alpha falls linearly from 1. With 0.5 passed to Invalidate, the interval becomes
            // 500, and a time 250 after the start gives 1 - 250/500 = 0.5. The time argument must
            // be on the same millisecond clock as the start stamp.
            if (_invalidateStartTs.HasValue)
            {
                long invalidateStartTs = _invalidateStartTs.Value;
                Alpha = 1f - (time - invalidateStartTs) / _animationInterval;
                _alphaHistory.Append($"Time:{time}, Tag: {tag}, Alpha: {_alpha}; ");

                // When alpha reaches or passes 0, it is clamped, the fade ends and nothing is
                // drawn this frame. Later frames skip this block, and alpha stays 0, which
                // IsInvalidateComplete reports as done.
                if (Alpha <= 0.0)
                {
                    Alpha = 0f;
                    _invalidateStartTs = null;
                    return;
                }
            }

            // A drawing with no points, for example after Reset, is not drawn. If it is fading,
            // the fade completes at once; otherwise its alpha is kept.
            if (_points.Count == 0)
            {
                if (_invalidateStartTs.HasValue)
                {
                    Alpha = 0f;
                    _invalidateStartTs = null;
                }
                return;
            }

            // The scale below needs both widths to be nonzero. A zero container width makes scale
            // 0, and every size divided by it becomes infinite.
            if (MathUtil.EqualZero(containerSize.Width) || MathUtil.EqualZero(canvasSize.Width))
            {
                return;
            }
            // Stroke width stays at 3 units of container space. The stroke width, label sizes,
            // paddings and margin are divided by scale, so they are expressed in canvas units.
            double scale = containerSize.Width / canvasSize.Width;
            _annotationsPathHelper.Pen.Thickness = LINE_WIDTH / scale;
            LogDebug($"tag: {tag}, _annotationsPathHelper:{_annotationsPathHelper}", logTransInfo);
            drawingContext.DrawGeometry(null, _annotationsPathHelper.Pen, _annotationsPathHelper.PathGeometry);

            if (string.IsNullOrWhiteSpace(_text))
            {
                return;
            }

            // These paddings are divided by scale like the pen width. Changing one side alone
            // would make the label and the line scale differently on resize.
            double verticalTextPadding = TEXT_VERTICAL_PADDING / scale;
            double horizontalTextPadding = TEXT_HORIZONTAL_PADDING / scale;

            // The em size is 28 / scale, for example 14 canvas units at scale 2, which is 28 units
            // in container space like the other label sizes.
            FormattedText formattedText = new(_text, I18NManager.Culture.CurrentCulture, FlowDirection.LeftToRight,
                _textTypeface, 28 / scale, _textBrush, 1.25);
            Rect textBackgroundRectange = InitTextFrameRect(scale, verticalTextPadding, horizontalTextPadding,
                formattedText.Width, formattedText.Height, canvasSize, logTransInfo);
            LogDebug($"tag: {tag}, _text:{_text}, textBackgroundRectange:{textBackgroundRectange}", logTransInfo);
            drawingContext.DrawRectangle(_textBackgroundBrush, null, textBackgroundRectange);
            // Centers the text inside the background rectangle on both axes.
            Point textPoint = default;
            textPoint.X = textBackgroundRectange.X + (textBackgroundRectange.Width - formattedText.Width) / 2;
            textPoint.Y = textBackgroundRectange.Y + (textBackgroundRectange.Height - formattedText.Height) / 2;
            LogDebug($"tag: {tag}, _text:{_text}, textPoint:{textPoint}", logTransInfo);
            drawingContext.DrawText(formattedText, textPoint);
        }

        /// <summary>
        /// Clears the path and pending points but keeps color, label, anchors and fade state, so a
        /// replay from command 0 rebuilds the same stroke.
        /// </summary>
        internal void Reset(LogTransInfo logTransInfo)
        {
            LogInfo("Start", logTransInfo);
            _annotationsPathHelper.Rewind();
            _points.Clear();
            LogInfo("End", logTransInfo);
        }

        internal void Invalidate(float animationInterval, LogTransInfo logTransInfo)
        {
            // Multiplied by 1000 to match the millisecond timestamp taken on the next line.
            _animationInterval = animationInterval * 1000;
            _invalidateStartTs = DateTimeUtil.GetUtcTimeStampMilliseconds();
            _alphaHistory.Clear();
            LogInfo($"tag: {tag}, _animationInterval:{_animationInterval}, _invalidateStartTs: {_invalidateStartTs}", logTransInfo);
        }

        internal bool IsInvalidating(LogTransInfo logTransInfo)
        {
            // True only while a fade is running; Draw clears the start time once alpha reaches 0.
            bool isInvalidating = _invalidateStartTs.HasValue;
            LogDebug($"tag: {tag}, isInvalidating:{isInvalidating}", logTransInfo);
            return isInvalidating;
        }

        internal bool IsInvalidateComplete(LogTransInfo logTransInfo)
        {
            // A drawing whose fade has ended reports true on each call until it is removed, and
            // each such call logs and empties the alpha history.
            bool isInvalidateComplete = MathUtil.EqualZero(Alpha);
            LogDebug($"tag: {tag}, isInvalidateComplete:{isInvalidateComplete}", logTransInfo);
            if (isInvalidateComplete)
            {
                LogInfo(_alphaHistory.ToString(), logTransInfo);
                _alphaHistory.Clear();
            }
            return isInvalidateComplete;
        }

        internal void SetColor(int color)
        {
            // Only a SolidColorBrush pen is recolored, and the public color field keeps the value
            // given at construction.
            if (_annotationsPathHelper.Pen.Brush is SolidColorBrush colorBrush)
            {
                colorBrush.Color = ColorUtil.FromInt(color);
            }
        }

        /// <summary>
        /// A move-to starts a new subpath and restarts the pending points; any other type appends a
        /// point. With three pending points, the path gets a line to mid1 and a quadratic curve
        /// through the middle point to mid2. For example, (0,0), (10,0) and (10,10) give mid1 (6,0)
        /// and mid2 (10,4).
        /// </summary>
        internal void AddPoint(int type, int x, int y, LogTransInfo logTransInfo)
        {
            LogDebug($"tag: {tag}, x:{x}, y:{y}, type:{type}", logTransInfo);

            if (type == TYPE_MOVE_TO)
            {
                _annotationsPathHelper.MoveTo(x, y, logTransInfo);
                _points.Clear();
                _points.Add(new Point(x, y));
            }
            else
            {
                _points.Add(new Point(x, y));
            }

            if (_points.Count == 3)
            {
                Point mid1 = new(_points[0].X * KB + _points[1].X * KA, _points[0].Y * KB + _points[1].Y * KA);
                Point mid2 = new(_points[1].X * KA + _points[2].X * KB, _points[1].Y * KA + _points[2].Y * KB);
                _annotationsPathHelper.LineTo(mid1, logTransInfo);
                _annotationsPathHelper.QuadTo(_points[1], mid2, logTransInfo);
                // Dropping the oldest point leaves two. The next point then forms a new segment,
                // and its line to mid1 joins it to the previous mid2.
                _points.RemoveAt(0);
            }
        }

        /// <summary>
        /// The smoothing in AddPoint stops short of the last point at mid2, so this line carries
        /// the stroke to the actual last pending point.
        /// </summary>
        internal void Stroke(LogTransInfo logTransInfo)
        {
            if (_points.Count > 0)
            {
                Point point = _points.Last();
                _annotationsPathHelper.LineTo(point, logTransInfo);
            }
        }

        /// <summary>
        /// Places the label box beside the last pending point, or at the origin when there is none,
        /// offset by the margin to the right and below by default. On each axis the box flips to
        /// the near side when it would cross the far canvas edge or fits on neither side. It flips
        /// back when it would cross the near edge, and the anchor fields remember the choice.
        /// </summary>
        private Rect InitTextFrameRect(double scale, double verticalTextPadding, double horizontalTextPadding,
            double textWidth, double textHeight, Size canvasSize, LogTransInfo logTransInfo)
        {
            double textMargin = TEXT_MARGIN / scale;
            Rect rect = new()
            {
                X = _points.Count == 0 ? 0 : _points.Last().X,
                Y = _points.Count == 0 ? 0 : _points.Last().Y,
                Width = textWidth + horizontalTextPadding * 2,
                Height = textHeight + verticalTextPadding * 2
            };
            double dx = _anchorRight ? textMargin : -(textMargin + rect.Width);
            double dy = _anchorBottom ? textMargin : -(textMargin + rect.Height);

            // Example at scale 1 with margin 10, canvas width 100 and a 40-wide box at X 70:
            // right-anchored, it would end at 120, so it flips left and spans 20 to 60. If the
            // point then moves to X 30 while left-anchored, 30 - 50 is below 0, so the box flips
            // back to the right.
            if ((rect.Right + textMargin > canvasSize.Width && rect.Left - (textMargin + rect.Width) <= 0)
                || rect.Right + dx > canvasSize.Width) 
            {
                _anchorRight = false;
                dx = -(textMargin + rect.Width);
            }
            else if (rect.Left + dx < 0)
            {
                _anchorRight = true;
                dx = textMargin;
            }

            // The same rule on the vertical axis, using height and the bottom anchor.
            if ((rect.Bottom + textMargin > canvasSize.Height && rect.Top - (textMargin + rect.Height) <= 0)
                || rect.Bottom + dy > canvasSize.Height)
            {
                _anchorBottom = false;
                dy = -(textMargin + rect.Height);
            }
            else if (rect.Top + dy < 0)
            {
                _anchorBottom = true;
                dy = textMargin;
            }

            rect.Offset(dx, dy);
            LogDebug($"rect:{rect}", logTransInfo);
            return rect;
        }
    }

    /// <summary>
    /// Mirrors one model layer: it reads that layer's command stream in order and keeps one drawing
    /// per tag.
    /// </summary>
    public class AnnotationLayer : RoomsBaseClass
    {
        private readonly Dictionary<long, AnnotationDrawing> _drawings = new();
        /// <summary>
        /// Tags invalidated in this layer; ConsumeCommand drops their commands. Reset leaves this
        /// list as it is, so a replay also skips them.
        /// </summary>
        private readonly List<long> _invalidateTags = new();

        /// <summary>
        /// Count of commands already consumed from the model layer; Update resumes reading from
        /// here.
        /// </summary>
        private long _lastCommandIndex;

        internal void Update(IAnnotationsLayer layer, IAnnotationsViewModel annotationsViewModel, LogTransInfo logTransInfo)
        {
            // Only commands from _lastCommandIndex up to the current count are read, so repeated
            // calls do not consume any command twice. After Reset sets the index to 0, every
            // command is read again.
            long commandNumber = layer.getCommandNumber();
            for (long i = _lastCommandIndex; i < commandNumber; i++)
            {
                ConsumeCommand(layer.getCommand(i), annotationsViewModel, logTransInfo);
            }

            _lastCommandIndex = commandNumber;
        }

        internal void Draw(DrawingContext drawingContext, long time, Size containerSize, Size canvasSize, LogTransInfo logTransInfo)
        {
            foreach (KeyValuePair<long, AnnotationDrawing> kvp in _drawings)
            {
                kvp.Value.Draw(drawingContext, time, containerSize, canvasSize, logTransInfo);
            }
        }

        /// <summary>
        /// Drawings are kept rather than removed, so their colors and names survive and the replay
        /// only rebuilds paths.
        /// </summary>
        internal void Reset(LogTransInfo logTransInfo)
        {
            LogInfo("Start", logTransInfo);

            foreach (KeyValuePair<long, AnnotationDrawing> kvp in _drawings)
            {
                kvp.Value.Reset(logTransInfo);
            }

            _lastCommandIndex = 0;
            LogInfo("End", logTransInfo);
        }

        internal void Invalidate(long tag, float animationInterval, LogTransInfo logTransInfo)
        {
            LogInfo($"Start, tag: {tag}, animationInterval: {animationInterval}", logTransInfo);

            // The tag is recorded even when this layer has no drawing for it, so later commands
            // for that tag never create a drawing here.
            if (!_invalidateTags.Contains(tag))
            {
                _invalidateTags.Add(tag);
            }

            if (_drawings.ContainsKey(tag))
            {
                _drawings[tag].Invalidate(animationInterval, logTransInfo);
            }
            
            LogInfo($"End, tag: {tag}, _invalidateTags:{_invalidateTags.Count}", logTransInfo);
        }

        internal List<long> Invalidating(LogTransInfo logTransInfo)
        {
            // Tags whose fade is still running.
            return _drawings.Where(it => it.Value.IsInvalidating(logTransInfo)).Select((it => it.Value.tag)).ToList();
        }

        internal List<long> Invalidated(LogTransInfo logTransInfo)
        {
            // Tags whose alpha is 0; this call also logs and empties each such drawing's alpha
            // history.
            return _drawings.Where(it => it.Value.IsInvalidateComplete(logTransInfo)).Select((it => it.Value.tag)).ToList();
        }

        internal List<long> Tags()
        {
            return _drawings.Keys.ToList();
        }

        /// <summary>
        /// Tags that are not present are skipped, because Dictionary.Remove returns false instead
        /// of throwing.
        /// </summary>
        internal void RemoveByTags(IEnumerable<long> tags)
        {
            foreach (long tag in tags)
            {
                _drawings.Remove(tag);
            }
        }

        internal void ConsumeCommand(IAnnotationsLayerCommand command, IAnnotationsViewModel annotationsViewModel, LogTransInfo logTransInfo)
        {
            int x = command.getX();
            int y = command.getY();
            int type = command.getType();
            long tag = command.getTag();
            LogDebug($"HashCode:{GetHashCode()} x:{x}, y:{y}, type:{type}, tag:{tag}", logTransInfo);

            if (_invalidateTags.Contains(tag))
            {
                LogError($"HashCode:{GetHashCode()} tag already invalidate.", logTransInfo);
                return;
            }

            // Only a set-color command creates a drawing; move, line and stroke commands for a tag
            // without one are dropped, and so are unknown types.
            switch (type)
            {
                case TYPE_SET_COLOR_BY_VALUE:
                {
                    int color = ConvertColor(command.getColor());
                    if (!_drawings.ContainsKey(tag))
                    {
                        // The display name is looked up once, when the drawing is created.
                        var displayName = annotationsViewModel.getDisplayName(tag);
                        _drawings.Add(tag, new AnnotationDrawing(color, tag, displayName));
                    }

                    _drawings[tag].SetColor(color);
                    break;
                }

                case TYPE_MOVE_TO:
                {
                    if (_drawings.ContainsKey(tag))
                    {
                        _drawings[tag].AddPoint(type, x, y, logTransInfo);
                    }

                    break;
                }

                case TYPE_LINE_TO:
                {
                    if (_drawings.ContainsKey(tag))
                    {
                        _drawings[tag].AddPoint(type, x, y, logTransInfo);
                    }

                    break;
                }

                case TYPE_LINE_STROKE:
                    if (_drawings.ContainsKey(tag))
                    {
                        _drawings[tag].Stroke(logTransInfo);
                    }

                    break;
            }
        }

        /// <summary>
        /// Moves the lowest byte to the top and shifts the rest down one byte, so 0x11223344
        /// becomes 0x44112233; the cast keeps the low 32 bits.
        /// </summary>
        private static int ConvertColor(long color)
        {
            return (int)(((color & 0xFF) << 24) | (color >> 8));
        }
    }

    /// <summary>
    /// Loads the model if it can and replays all commands, so the drawings match the model when the
    /// view model starts.
    /// </summary>
    protected override void OnStarted(LogTransInfo logTransInfo)
    {
        if (LoadedModel(logTransInfo))
        {
            Reload(logTransInfo);
        }
        base.OnStarted(logTransInfo);
    }

    protected override void OnInit(LogTransInfo logTransInfo)
    {
        base.OnInit(logTransInfo);

        // OnClean removes this same set of handlers.
        ViewModelController.OnAnnotationsChange += onAnnotationsChange;
        ViewModelController.OnAnnotationsInvalidate += onAnnotationsInvalidate;
        ViewModelController.OnAnnotationsNewdata += onAnnotationsNewdata;
        ViewModelController.OnAnnotationsReload += onAnnotationsReload;
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        ViewModelController.OnAnnotationsChange -= onAnnotationsChange;
        ViewModelController.OnAnnotationsInvalidate -= onAnnotationsInvalidate;
        ViewModelController.OnAnnotationsNewdata -= onAnnotationsNewdata;
        ViewModelController.OnAnnotationsReload -= onAnnotationsReload;

        // With the cached model cleared, a later LoadedModel call fetches it from the controller
        // again.
        VisualInvalidated = null;
        _annotationsModel = null;
        base.OnClean(logTransInfo);
    }

    /// <summary>
    /// Only logs; drawings are refreshed by the new-data and reload events.
    /// </summary>
    public void onAnnotationsChange()
    {
        LogInfo("[AnnotationMessage]", new LogTransInfo());
    }

    public void onAnnotationsInvalidate(long tag, float animationInterval)
    {
        LogTransInfo logTransInfo = new();
        LogInfo($"[AnnotationMessage] tag:{tag}, animationInterval:{animationInterval}", logTransInfo);
        Invalidate(tag, animationInterval, logTransInfo);
    }

    public void onAnnotationsNewdata()
    {
        LogTransInfo logTransInfo = new();
        LogDebug("[AnnotationMessage]", logTransInfo);
        Newdata(logTransInfo);
    }

    public void onAnnotationsReload()
    {
        LogTransInfo logTransInfo = new();
        LogInfo("[AnnotationMessage]", logTransInfo);
        Reload(logTransInfo);
    }

    /// <summary>
    /// Forwards the tags to the controller only; local drawings stay until RemoveByTags is called
    /// on a layer.
    /// </summary>
    public void RemoveTags(List<long> tags, LogTransInfo logTransInfo)
    {
        StringBuilder builder = new();
        tags.ForEach(it => builder.Append($"{it}, "));
        LogInfo($"tags:{builder}", logTransInfo);
        ViewModelController?.removeAnnotationData(tags);
    }

    /// <summary>
    /// Same steps as Reload: every layer's paths are cleared, and all commands are read again from
    /// index 0.
    /// </summary>
    public void Relayout(LogTransInfo logTransInfo)
    {
        _drawingLayers.ForEach(it => it.Reset(logTransInfo));
        Update(logTransInfo);
    }

    private void Reload(LogTransInfo logTransInfo)
    {
        LogInfo($"Start, [AnnotationData] _drawingLayers:{_drawingLayers?.Count}", logTransInfo);
        _drawingLayers.ForEach(it => it.Reset(logTransInfo));
        Update(logTransInfo);
        LogInfo($"End, [AnnotationData] _drawingLayers:{_drawingLayers?.Count}", logTransInfo);
    }

    /// <summary>
    /// Returns without raising VisualInvalidated when no model can be loaded. Otherwise, model
    /// layer i updates _drawingLayers[i], creating it the first time that index is seen, and the
    /// event is raised once after all layers.
    /// </summary>
    public void Update(LogTransInfo logTransInfo)
    {
        if (!LoadedModel(logTransInfo))
        {
            return;
        }

        long layersCount = _annotationsModel!.getLayerNumber();
        LogDebug($"[AnnotationMessage] layersCount: {layersCount}", logTransInfo);
        for (int i = 0; i < layersCount; i++)
        {
            if (i >= _drawingLayers.Count)
            {
                AnnotationLayer layer = new();
                _drawingLayers.Add(layer);
                layer.Update(_annotationsModel.getLayer(i), _annotationsModel, logTransInfo);
            }
            else
            {
                _drawingLayers[i].Update(_annotationsModel.getLayer(i), _annotationsModel, logTransInfo);
            }
        }

        VisualInvalidated?.Invoke(this, logTransInfo);
    }

    /// <summary>
    /// Starts the fade for the tag in every existing layer, whether or not the model loads, then
    /// raises VisualInvalidated.
    /// </summary>
    private void Invalidate(long tag, float animationInterval, LogTransInfo logTransInfo)
    {
        LogInfo($"Start, tag: {tag}, animationInterval: {animationInterval}", logTransInfo);
        LoadedModel(logTransInfo);
        _drawingLayers.ForEach(it => it.Invalidate(tag, animationInterval, logTransInfo));
        VisualInvalidated?.Invoke(this, logTransInfo);
        LogInfo($"End, tag: {tag}, animationInterval: {animationInterval}", logTransInfo);
    }

    /// <summary>
    /// Asks the controller for the model only while none is cached, and reuses a cached model until
    /// OnClean. Returns false when the controller is null or returns null.
    /// </summary>
    public bool LoadedModel(LogTransInfo logTransInfo)
    {
        if (_annotationsModel == null)
        {
            _annotationsModel = ViewModelController?.getAnnotationsModel();

            if (_annotationsModel == null)
            {
                LogError($"[AnnotationData] Return, _annotationsModel is null, load viewmodel failed from BELDAVO.", logTransInfo);
                return false;
            }

            LogInfo($"[AnnotationData] load data from beldavo:{_annotationsModel.GetHashCode()}", logTransInfo);
        }

        return true;
    }

    /// <summary>
    /// New data only needs the unconsumed commands, which Update reads.
    /// </summary>
    private void Newdata(LogTransInfo logTransInfo)
    {
        Update(logTransInfo);
    }
}
