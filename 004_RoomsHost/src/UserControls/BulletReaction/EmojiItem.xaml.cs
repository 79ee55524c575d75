/*
 * Shows one reusable emoji reaction that floats inside a host Grid. The constructor wires a single
 * Storyboard that moves the item up, widens the image and fades it out. Apply clears leftover
 * animation state, loads an entity and starts the run, adding the item to the Grid only if it has
 * no parent. Completion raises OnMoveCompleted. Clean stops the run and removes the item from the
 * Grid, while Reset only detaches the completion handler, hides the item and marks it recycled.
 */
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Models;
using RoomsHost.UserControls.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.I18N;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace RoomsHost.UserControls.BulletReaction
{
    /// <summary>
    /// EmojiItem.xaml 的交互逻辑
    /// </summary>
    public partial class EmojiItem : RoomsUserControlBase
    {
        /// <summary>
        /// The image starts 32 wide, and the scale animation ends at 64 / 32 = 2 times that width.
        /// </summary>
        private const double EmojiImageStartSize = 32;
        private const double EmojiImageEndSize = 64;
        /// <summary>
        /// These paths resolve against each animation's target: Y on this control's
        /// RenderTransform, ScaleX on EmojiImage's RenderTransform taken as a ScaleTransform, and
        /// this control's Opacity.
        /// </summary>
        private static readonly PropertyPath s_renderTransformYPath = new("RenderTransform.Y");
        private static readonly PropertyPath s_scaleXPath = new("(UIElement.RenderTransform).(ScaleTransform.ScaleX)");
        private static readonly PropertyPath s_opacityPath = new("Opacity");
        private readonly Storyboard _moveStoryboard = new();
        private readonly DoubleAnimation _yMoveAnimation = new();
        private readonly DoubleAnimation _imageScaleXAnimation = new();
        private readonly DoubleAnimation _fadeAnimation = new();
        private Grid _ownerGrid;
        private double _startX;
        private double _startY;
        public bool IsMe { get; private set; }
        public string DisplayName { get; private set; } = string.Empty;
        public event EventHandler OnMoveCompleted;
        public BulletReactionEntity BulletReactionEntity { get; private set; }
        public bool IsRecycled { get; set; }

        // 默认使用 4s（如果业务规则修改，这里也要同步修改）
        private int _moveDurationMilliseconds = 1000 * 4;

        public EmojiItem(Grid grid)
        {
            InitializeComponent();

            EmojiImage.Width = EmojiImageStartSize;
            EmojiImage.Height = EmojiImageStartSize;

            // https://learn.microsoft.com/en-us/dotnet/framework/wpf/graphics-multimedia/performance-optimization-for-wpf-applications#performance-optimizations
            if (EmojiImage.CacheMode is BitmapCache emojiImageBmp)
            {
                // Both bitmap caches render at twice layout scale (Math.Max(1.0, 2.0) is 2), so
                // the cached bitmap has pixels to spare as the image grows to double width.
                emojiImageBmp.RenderAtScale = Math.Max(1.0, 2.0);
            }

            if (CacheMode is BitmapCache emojiItemBmp)
            {
                emojiItemBmp.RenderAtScale = Math.Max(1.0, 2.0);
            }

            // The three animations are built and attached once here; each Apply only changes their
            // values and restarts the storyboard.
            Storyboard.SetTarget(_yMoveAnimation, this);
            Storyboard.SetTargetProperty(_yMoveAnimation, s_renderTransformYPath);
            _moveStoryboard.Children.Add(_yMoveAnimation);

            Storyboard.SetTarget(_imageScaleXAnimation, EmojiImage);
            Storyboard.SetTargetProperty(_imageScaleXAnimation, s_scaleXPath);
            _moveStoryboard.Children.Add(_imageScaleXAnimation);

            Storyboard.SetTarget(_fadeAnimation, this);
            Storyboard.SetTargetProperty(_fadeAnimation, s_opacityPath);
            _moveStoryboard.Children.Add(_fadeAnimation);

            _ownerGrid = grid;
            IsHitTestVisible = false;
            Visibility = Visibility.Collapsed;
        }

        public void Apply(BulletReactionEntity bulletReactionEntity, double startX)
        {
            IsRecycled = false;

            // Stopping and clearing first is required: otherwise values still held from a previous
            // run would override the ScaleX, Opacity and translate values set below.
            _moveStoryboard.Stop();
            ClearAnimatedValues();

            // The duration is read from Global on every Apply and replaces the 4000 ms default.
            _moveDurationMilliseconds = Global.BulletEmojiDurationMilliseconds;
            BulletReactionEntity = bulletReactionEntity;
            EmojiImage.Source = bulletReactionEntity.EmojiImage;
            EmojiScaleTransform.ScaleX = 1;
            Opacity = 1;

            IsMe = bulletReactionEntity.IsMe;
            DisplayName = IsMe
                ? I18N.I18NKeys.EmojiSenderSelfName.GetLocalizationString()
                : bulletReactionEntity.DisplayName;
            // The automation id uses the entity's raw DisplayName even when the shown name is the
            // localized self name.
            AutomationProperties.SetAutomationId(this, $"EmojiItem_{bulletReactionEntity.Id}_{bulletReactionEntity.EmojiString}_{bulletReactionEntity.DisplayName}");

            // Bindings that rely on the data context resolve against this item, for example to
            // DisplayName and IsMe.
            DataContext = this;

            _startX = startX;

            // The item starts at Y 810, and the Y animation brings it up to 0.
            _startY = 810;

            TranslateTransform.Y = _startY;
            TranslateTransform.X = _startX;

            Visibility = Visibility.Visible;

            Start();
        }

        private void Start()
        {
            if (_ownerGrid is null)
            {
                return;
            }

            // 先解除旧事件绑定，避免对象池复用时重复绑定
            _moveStoryboard.Completed -= OnMoveStoryboardCompleted;
            _moveStoryboard.Completed += OnMoveStoryboardCompleted;

            // An item that Reset left in the Grid keeps its place; only a fresh or cleaned item is
            // added.
            if (Parent is null)
            {
                _ownerGrid.Children.Add(this);
            }

            StartMoveAnimationInternal();
        }

        /// <summary>
        /// 停止表情飞行，手动清理
        /// </summary>
        public void Clean()
        {
            _moveStoryboard.Completed -= OnMoveStoryboardCompleted;
            _moveStoryboard.Stop();
            ClearAnimatedValues();

            if (_ownerGrid is not null)
            {
                _ownerGrid.Children.Remove(this);
            }

            EmojiImage.Source = null;
            DataContext = null;
            Visibility = Visibility.Collapsed;
        }

        public void Reset()
        {
            // Unlike Clean, Reset leaves the storyboard and the Grid membership as they are; the
            // next Apply stops and clears the animations.
            IsRecycled = true;
            _moveStoryboard.Completed -= OnMoveStoryboardCompleted;
            EmojiImage.Source = null;
            DataContext = null;
            Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// With the 4000 ms default, scaling runs from 0 to 3200 ms and the fade from 3200 to 4000
        /// ms through its BeginTime, while the Y move spans the full 4000 ms, so all three end
        /// together.
        /// </summary>
        private void StartMoveAnimationInternal()
        {
            if (_ownerGrid is null)
            {
                return;
            }

            // 80% 时间：放大
            var scaleDur = _moveDurationMilliseconds * 0.80;
            // 20% 时间：淡出
            var fadeDur = _moveDurationMilliseconds * 0.20;
            // 放大两倍
            var scaleX = EmojiImageEndSize / EmojiImageStartSize;

            // Y
            _yMoveAnimation.From = _startY;
            _yMoveAnimation.To = 0;
            _yMoveAnimation.Duration = TimeSpan.FromMilliseconds(_moveDurationMilliseconds);

            // Scale：前80%
            _imageScaleXAnimation.From = 1.0;
            _imageScaleXAnimation.To = scaleX;
            _imageScaleXAnimation.Duration = TimeSpan.FromMilliseconds(scaleDur);

            // Fade：从“scaleDur”开始，持续 fadeDur
            _fadeAnimation.From = 1.0;
            _fadeAnimation.To = 0.0;
            _fadeAnimation.BeginTime = TimeSpan.FromMilliseconds(scaleDur);
            _fadeAnimation.Duration = TimeSpan.FromMilliseconds(fadeDur);

            _moveStoryboard.Begin();
        }

        private void OnMoveStoryboardCompleted(object sender, EventArgs e)
        {
            // Start detaches the handler before reattaching it, so this fires once per completed
            // run.
            OnMoveCompleted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 防止因动画残留而干扰后续状态
        /// </summary>
        private void ClearAnimatedValues()
        {
            // 停掉动画对目标的控制，避免后续再设置无效
            TranslateTransform.BeginAnimation(TranslateTransform.XProperty, null);
            // Passing null detaches an animation so the property falls back to its locally set
            // value, here and on the lines around it.
            TranslateTransform.BeginAnimation(TranslateTransform.YProperty, null);
            EmojiScaleTransform.BeginAnimation(ScaleTransform.ScaleXProperty, null);
            BeginAnimation(OpacityProperty, null);
        }
    }
}
