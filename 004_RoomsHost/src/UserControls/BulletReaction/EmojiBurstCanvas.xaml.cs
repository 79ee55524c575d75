/*
 * Plays emoji burst animations on a WPF canvas with a pool of reusable slots. A caller runs Init,
 * then TriggerBurstAtRandomPosition with a batch of emojis. Each emoji takes a free preset
 * position and a slot, and shows an anchor image; when the anchor's opacity animation completes,
 * the particle phase starts. ParticleFactory builds large, medium and small particles, each with
 * its own keyframe animations, and the last particle to finish retires the slot. A per-slot
 * generation number makes stale animation callbacks do nothing, and an active-burst count raises
 * OnAllBurstCompleted when it drops to zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using RoomsHost.Common.Helpers;
using RoomsHost.UserControls.Base;
using RoomsHost.Utils.Logger;

namespace RoomsHost.UserControls.BulletReaction;

public partial class EmojiBurstCanvas : RoomsUserControlBase
{
    /// <summary>
    /// Number of slots between StartAnchorPhase and RetireSlot; an anchor and all of its particles
    /// count as one burst.
    /// </summary>
    public int ActiveBurstCount => _activeBurstCount;

    #region Pool State

    /// <summary>
    /// Reusable slots; each holds one burst's images and state. InitPool fills the list and
    /// CleanPool empties it.
    /// </summary>
    private readonly List<CanvasBurstSlot> _slots = new();
    /// <summary>
    /// The canvas centres a burst may use. TriggerBurstAtRandomPosition picks only points that no
    /// active slot holds, so that path runs at most three bursts at once.
    /// </summary>
    private static readonly Point[] _burstPositions = new Point[]
        {
            new Point(192, 966),
            new Point(345, 991),
            new Point(500, 916)
        };
    /// <summary>
    /// Gates every trigger: TriggerBurst and the public batch trigger do nothing until InitPool
    /// sets this. CleanPool clears it again.
    /// </summary>
    private bool _poolInitialised;
    private int _activeBurstCount;
    /// <summary>
    /// Reset at the start of each batch and set by the first particle phase that produces
    /// particles, so OnBurstStarted fires once per batch.
    /// </summary>
    private bool _burstStartedNotified;
    /// <summary>
    /// Shared generator used only to pick among the free burst positions.
    /// </summary>
    private static readonly Random _rng = new();
    /// <summary>
    /// Read only by InitPool, which returns early once the pool is initialised. A new value takes
    /// effect only after Clean and Init.
    /// </summary>
    public int PoolSize { get; set; } = _burstPositions.Length;

    private BurstConfig _config = new();
    private double _anchorSize = 60;
    private double _particleSize = 36;
    /// <summary>
    /// Any value of zero or less keeps ParticleFactory's random tier counts; a positive value
    /// scales the tiers toward this total.
    /// </summary>
    private int _particleCount = -1;
    /// <summary>
    /// InitPool overwrites this with the pool size, and AllocateSlot uses it as the cap on the slot
    /// count.
    /// </summary>
    private int _maxConcurrentBursts = 10;


    #endregion

    /// <summary>当前一轮爆发的日志上下文,随 <see cref="OnBurstStarted"/> / <see cref="OnAllBurstCompleted"/> 事件传出。</summary>
    public LogTransInfo TransToken { get; protected set; } = new();

    /// <summary>
    /// Raised with TransToken when RetireSlot takes the active count from one to zero, either
    /// through natural completion, StopAll or slot stealing.
    /// </summary>
    public event EventHandler<LogTransInfo>? OnAllBurstCompleted;
    /// <summary>
    /// Raised with TransToken by the first particle phase after a batch resets
    /// _burstStartedNotified, whichever batch started that anchor.
    /// </summary>
    public event EventHandler<LogTransInfo>? OnBurstStarted;

    public EmojiBurstCanvas()
    {
        InitializeComponent();
    }

    #region Pool Init / Clean

    /// <summary>
    /// 初始化槽位池;已初始化时直接返回。
    /// </summary>
    public void Init()
    {
        // Calling this again while initialised is a no-op, so a changed PoolSize is ignored until
        // Clean runs.
        InitPool();
    }

    private void InitPool()
    {
        if (_poolInitialised)
        {
            return;
        }

        // Clamps to at least one slot, so a PoolSize of zero or less still yields a working pool
        // of one.
        int size = Math.Max(1, PoolSize);
        // Starts from the current count so that slots already in the list are kept and only the
        // shortfall is added.
        for (int i = _slots.Count; i < size; i++)
        {
            _slots.Add(new CanvasBurstSlot());
        }

        // Ties the concurrency cap to the pool size, so AllocateSlot steals instead of growing
        // once every slot is busy.
        _maxConcurrentBursts = size;
        _poolInitialised = true;
    }

    public void Clean()
    {
        CleanPool();
    }

    private void CleanPool()
    {
        // Retires active slots first, which removes their images, bumps their generations and may
        // raise OnAllBurstCompleted, before the list is dropped.
        StopAll();
        _slots.Clear();
        // Clears any remaining images, then resets the count and flag so that a later Init
        // rebuilds the pool from empty.
        RootCanvas.Children.Clear();
        _activeBurstCount = 0;
        _poolInitialised = false;
    }

    private void StopAll()
    {
        // Retires each active slot with the stop event enabled, so OnAllBurstCompleted fires when
        // the last one is retired.
        foreach (var slot in _slots)
        {
            if (slot.IsActive)
            {
                RetireSlot(slot, fireStopEvent: true);
            }
        }
    }

    public void StopAllBursts()
    {
        StopAll();
    }

    #endregion

    #region Trigger

    private bool TriggerBurst(Point point, string emoji)
    {
        // Without an initialised pool there are no slots to allocate, so the caller gets false and
        // nothing is drawn.
        if (!_poolInitialised)
        {
            return false;
        }

        // A null image aborts before a slot is allocated, so the chosen position stays free for
        // the next emoji in the batch.
        var image = EmojiImageCacheHelper.GetEmojiImage(emoji);
        if (image is null)
        {
            return false;
        }

        StartAnchorPhase(point.X, point.Y, image);
        return true;
    }

    private void TriggerBurstAtRandomPosition(LogTransInfo logTransInfo, string emoji)
    {
        // Copies the context so that log entries for this emoji use their own LogTransInfo
        // instance.
        var transInfo = new LogTransInfo(logTransInfo);
        // A position counts as taken only when an active slot sits exactly on it; retired slots
        // reset BurstPosition to default, which frees it.
        var freePositions = _burstPositions
            .Where(p => !_slots.Any(s => s.IsActive && s.BurstPosition == p))
            .ToList();
        // With three positions, a batch of five emojis and nothing running, the first three start
        // and the last two only log this message.
        if (freePositions.Count == 0)
        {
            base.LogInfo("No available position for emoji " + emoji, transInfo);
            return;
        }

        // Picks uniformly among the free points; Random.Next's upper bound is exclusive, so the
        // index always stays in range.
        var point = freePositions[_rng.Next(freePositions.Count)];
        bool result = TriggerBurst(point, emoji);
        base.LogInfo($"TriggerBurst,result={result},emoji={emoji},point={point}", transInfo);
    }

    public void TriggerBurstAtRandomPosition(LogTransInfo logTransInfo, List<string> emojis)
    {
        var transInfo = new LogTransInfo(logTransInfo);
        // Replaces the context that later events carry, so bursts still running from an earlier
        // batch report this batch's token.
        TransToken = transInfo;
        if (!_poolInitialised)
        {
            base.LogInfo("Return,Not initialised", transInfo);
            return;
        }

        base.LogInfo("Start", transInfo);
        // Clears the flag before triggering, so the next particle phase that starts raises
        // OnBurstStarted again.
        _burstStartedNotified = false;
        // Emojis are triggered one after another on this thread. Each started emoji marks its
        // position active before the next emoji looks for a free one.
        foreach (var emoji in emojis)
        {
            TriggerBurstAtRandomPosition(transInfo, emoji);
        }
        base.LogInfo("End", transInfo);
    }

    #endregion

    #region Slot Lifecycle

    private CanvasBurstSlot AllocateSlot()
    {
        // Guards against a cap of zero, so at least one slot can be created.
        var maxConcurrent = Math.Max(1, _maxConcurrentBursts);

        // 1) 找空闲槽,直接复用
        foreach (var slot in _slots)
        {
            if (!slot.IsActive)
            {
                return slot;
            }
        }

        // 2) 没空闲槽 + 池子未达上限 → 当场新建一个槽位加进去
        if (_slots.Count < maxConcurrent) {
            // Reached only when the list is shorter than the cap. Init fills the list to the cap,
            // so this step does not run after Init.
            var newSlot = new CanvasBurstSlot();
            _slots.Add(newSlot);
            return newSlot;
        }

        // 3) 已达上限且无空闲 → 抢占 StartTick 最小(启动时间最早)的槽位
        CanvasBurstSlot stolen = _slots[0];
        for (int i = 1; i < _slots.Count; i++)
        {
            if (_slots[i].StartTick < stolen.StartTick)
            {
                stolen = _slots[i];
            }
        }
        // Retiring bumps the generation so that the stolen burst's pending callbacks do nothing.
        // With a pool of one, the count drops to zero here and raises OnAllBurstCompleted before
        // the new burst increments it.
        RetireSlot(stolen, fireStopEvent: true);
        return stolen;
    }

    /// <summary>
    /// 回收槽位:移除图像并 Generation++,使旧动画的 Completed 回调失效,
    /// 避免回调误删该槽位之后新创建的 Image。
    /// </summary>
    private void RetireSlot(CanvasBurstSlot slot, bool fireStopEvent)
    {
        // Captured before any reset, so the count and event change only for slots that were
        // running; retiring an idle slot only clears images and bumps the generation.
        bool wasActive = slot.IsActive;

        if (slot.AnchorImage is not null)
        {
            // 清除动画可能正在操作的属性，避免属性被动画系统"锁定"后无法修改
            slot.AnchorImage.BeginAnimation(UIElement.OpacityProperty, null);
            slot.AnchorImage.Opacity = 0;
            RootCanvas.Children.Remove(slot.AnchorImage);
            slot.AnchorImage = null;
        }
        foreach (var img in slot.ParticleImages)
        {
            // Removes the running animation first; otherwise the animated value would override the
            // local Opacity of 0.
            img.BeginAnimation(UIElement.OpacityProperty, null);
            img.Opacity = 0;
            RootCanvas.Children.Remove(img);
        }
        slot.ParticleImages.Clear();

        // Resetting the position frees it for TriggerBurstAtRandomPosition, and the generation
        // bump invalidates every Completed handler captured for the old burst.
        slot.ActiveParticles = 0;
        slot.IsActive = false;
        slot.BurstPosition = default;
        slot.Generation++;

        if (wasActive)
        {
            // Clamped at zero so that an unbalanced retire cannot make the count negative.
            _activeBurstCount = Math.Max(0, _activeBurstCount - 1);
            if (fireStopEvent && _activeBurstCount == 0)
            {
                OnAllBurstCompleted?.Invoke(this, TransToken);
            }
        }
    }

    #endregion

    /// <summary>
    /// 锚点阶段 = 弹入 + 抖动 + 消失,由透明度、缩放、旋转三组 KeyFrame 动画同时播放。
    /// 透明度动画结束后从画布移除锚点并进入粒子阶段。
    /// </summary>
    private void StartAnchorPhase(double cx, double cy, DrawingImage image = null)
    {
        // Allocation may steal and retire another slot, which is why the slot's state is set only
        // after this call returns.
        var slot = AllocateSlot();
        slot.IsActive = true;
        // Stored for AllocateSlot, which steals the slot with the smallest tick when the pool is
        // full.
        slot.StartTick = Environment.TickCount64;
        slot.ActiveParticles = 0;
        slot.BurstPosition = new Point(cx, cy);
        // Each anchor adds one; the matching decrement happens once in RetireSlot, whether the
        // burst ends normally or is stopped.
        _activeBurstCount++;

        // 每个 anchor 独立随机 4 组抖动旋转角
        var random = new Random();
        // Falls back to 60 px when the size is not positive. Left and top are offset by half the
        // size so the image centre lands on (cx, cy).
        double anchorDrawSize = _anchorSize > 0 ? _anchorSize : 60;
        double anchorHalf = anchorDrawSize / 2;
        double[] loopRotations = AnchorPhysics.CreateRotations(random, _config.RotationJitterDeg);

        // Scale is applied before rotation, and both pivot on the image centre through
        // RenderTransformOrigin (0.5, 0.5).
        var scaleXform = new ScaleTransform(_config.ScaleInitial, _config.ScaleInitial);
        var rotXform = new RotateTransform(0);
        var tg = new TransformGroup();
        tg.Children.Add(scaleXform);
        tg.Children.Add(rotXform);

        var img = new Image
        {
            Width = anchorDrawSize,
            Height = anchorDrawSize,
            RenderTransformOrigin = new Point(0.5, 0.5),
            RenderTransform = tg,
            Opacity = 0,
            Source = image
        };
        Canvas.SetLeft(img, cx - anchorHalf);
        Canvas.SetTop(img, cy - anchorHalf);
        RootCanvas.Children.Add(img);
        slot.AnchorImage = img;

        // Snapshot compared in the Completed handler; if the slot was retired or stolen in the
        // meantime, the generations differ and the handler exits.
        int capturedGen = slot.Generation;

        // Opacity 动画触发退场回调 + 启动粒子阶段
        var oa = BuildAnchorOpacityAnim(_config);
        // The opacity animation is the only one with a completion handler, so the particle phase
        // starts once opacity reaches zero at totalEnd.
        oa.Completed += (_, _) =>
        {
            if (slot.Generation != capturedGen) return;
            RootCanvas.Children.Remove(img);
            slot.AnchorImage = null;
            StartBurstPhase(slot, cx, cy, image);
        };

        img.BeginAnimation(UIElement.OpacityProperty, oa);
        // ScaleX and ScaleY each get their own animation instance with identical keyframes, so the
        // scaling stays uniform.
        scaleXform.BeginAnimation(ScaleTransform.ScaleXProperty, BuildAnchorScaleAnim(_config));
        scaleXform.BeginAnimation(ScaleTransform.ScaleYProperty, BuildAnchorScaleAnim(_config));
        rotXform.BeginAnimation(RotateTransform.AngleProperty, BuildAnchorRotationAnim(loopRotations, _config));
    }

    private void StartBurstPhase(CanvasBurstSlot slot, double cx, double cy, DrawingImage image)
    {
        // Uses the same 36 px fallback as SpawnParticle, so the factory's scale ratios match the
        // drawn image size.
        double particleDrawSize = _particleSize > 0 ? _particleSize : 36;
        var particles = ParticleFactory.CreateBurst(cx, cy, new ParticleFactory.BurstOptions(particleDrawSize, _particleCount, image, _config));
        // Set before any particle spawns, so each particle's Completed handler can decrement it
        // and the last one retires the slot.
        slot.ActiveParticles = particles.Count;
        if (slot.ActiveParticles == 0)
        {
            // With no particles, no completion handler will ever run, so the slot is retired here
            // to keep the active count balanced.
            RetireSlot(slot, fireStopEvent: true);
            return;
        }

        if (!_burstStartedNotified)
        {
            _burstStartedNotified = true;
            OnBurstStarted?.Invoke(this, TransToken);
        }

        foreach (var particle in particles)
        {
            SpawnParticle(slot, particle);
        }
    }

    private void SpawnParticle(CanvasBurstSlot slot, Particle particle)
    {
        // The image is drawn at this base size; the particle's StartScale and EndScale scale it
        // toward its tier's pixel size.
        double particleDrawSize = _particleSize > 0 ? _particleSize : 36;

        var scaleXform = new ScaleTransform(particle.StartScale, particle.StartScale);
        var rotXform = new RotateTransform(particle.Rotation);
        var moveXform = new TranslateTransform(0, 0);
        // Order is scale, then rotate, then translate: the tilt is applied in place, and the
        // translation moves the image along screen axes without being rotated.
        var tg = new TransformGroup();
        tg.Children.Add(scaleXform);
        tg.Children.Add(rotXform);
        tg.Children.Add(moveXform);

        var img = new Image
        {
            Width = particleDrawSize,
            Height = particleDrawSize,
            RenderTransformOrigin = new Point(0.5, 0.5),
            RenderTransform = tg,
            Opacity = particle.InitialAlpha,
            Source = particle.Image
        };
        Canvas.SetLeft(img, particle.AnchorX - particleDrawSize / 2);
        Canvas.SetTop(img, particle.AnchorY - particleDrawSize / 2);
        RootCanvas.Children.Add(img);
        slot.ParticleImages.Add(img);

        // X and Y use different curves over the same duration: X eases out directly, while Y
        // follows a quadratic Bezier in eased time.
        moveXform.BeginAnimation(TranslateTransform.XProperty, BuildLinearSKeyFrames(particle.TargetDx, particle.DurationMs));
        moveXform.BeginAnimation(TranslateTransform.YProperty, BuildBezierYKeyFrames(particle.TargetDy, particle.ArcHeightRatio, particle.DurationMs));
        scaleXform.BeginAnimation(ScaleTransform.ScaleXProperty, BuildParticleScaleKeyFrames(particle.StartScale, particle.EndScale, particle.BurnHoldRatio, particle.DurationMs));
        scaleXform.BeginAnimation(ScaleTransform.ScaleYProperty, BuildParticleScaleKeyFrames(particle.StartScale, particle.EndScale, particle.BurnHoldRatio, particle.DurationMs));

        // Captured after the slot's generation was set for this burst; a later retire makes this
        // particle's handler do nothing.
        int capturedGen = slot.Generation;

        // 透明度动画结束即视为粒子消亡,最后一个粒子消亡时回收槽位
        var oa = BuildParticleOpacityKeyFrames(particle.InitialAlpha, particle.BurnHoldRatio, particle.DurationMs, _config);
        oa.Completed += (_, _) =>
        {
            if (slot.Generation != capturedGen) return;
            RootCanvas.Children.Remove(img);
            slot.ParticleImages.Remove(img);
            // Decrements once per finished particle; when the count reaches zero, the whole slot
            // is retired and the stop event may fire.
            if (--slot.ActiveParticles <= 0)
            {
                RetireSlot(slot, fireStopEvent: true);
            }
        };

        img.BeginAnimation(UIElement.OpacityProperty, oa);
    }

    private static DoubleAnimationUsingKeyFrames BuildAnchorScaleAnim(BurstConfig cfg)
    {
        var a = new DoubleAnimationUsingKeyFrames();
        double popInEnd = cfg.AnchorPopInMs;
        // With AnchorPopInMs 100, FlickerMs 400, FlickerLoops 2 and DisappearMs 200, flickerEnd is
        // 900 and totalEnd is 1100, matching the opacity animation's end.
        double flickerEnd = cfg.AnchorPopInMs + cfg.FlickerMs * cfg.FlickerLoops;
        double totalEnd = flickerEnd + cfg.DisappearMs;
        double preBurstScale = cfg.ScalePreBurst;

        static void AddKeyFrame(double ms, double value, ref DoubleAnimationUsingKeyFrames a) =>
            a.KeyFrames.Add(new LinearDoubleKeyFrame(value, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(ms))));
        AddKeyFrame(0, cfg.ScaleInitial, ref a);

        // 弹入阶段：保持 initial
        AddKeyFrame(popInEnd, cfg.ScaleInitial, ref a);

        // ── 周期动画（小弹 → 大峰值 → 微回正 → 预炸）──
        double cycle = cfg.FlickerMs;
        // In the example, keyframes land at 140, 300, 380 and 500 ms: 10, 50, 70 and 100 percent
        // of the 400 ms cycle.
        AddKeyFrame(popInEnd + cycle * 0.1, cfg.ScaleCompressed, ref a);
        AddKeyFrame(popInEnd + cycle * 0.5, cfg.ScalePeak, ref a);
        AddKeyFrame(popInEnd + cycle * 0.7, cfg.ScaleNeutral, ref a);
        AddKeyFrame(popInEnd + cycle, preBurstScale, ref a);

        // ── 退出阶段：缩放归零 ──
        AddKeyFrame(totalEnd, AnchorScaleDisappearEndScale, ref a);

        return a;
    }

    /// <summary>Anchor 退出阶段的目标缩放倍率（从 preBurst 缩小到此值）。</summary>
    private const double AnchorScaleDisappearEndScale = 0.1;

    /// <summary>
    /// Shares the scale animation's timing, so the rotation keys R1 to R4 line up with the
    /// compressed, peak, neutral and pre-burst scale keys.
    /// </summary>
    private static DoubleAnimationUsingKeyFrames BuildAnchorRotationAnim(double[] rotations, BurstConfig cfg)
    {
        var a = new DoubleAnimationUsingKeyFrames();
        double popInEnd = cfg.AnchorPopInMs;
        double flickerEnd = cfg.AnchorPopInMs + cfg.FlickerMs * cfg.FlickerLoops;
        double totalEnd = flickerEnd + cfg.DisappearMs;

        static void AddKeyFrame(double ms, double value, ref DoubleAnimationUsingKeyFrames a) =>
            a.KeyFrames.Add(new LinearDoubleKeyFrame(value, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(ms))));
        AddKeyFrame(0, 0, ref a);

        AddKeyFrame(popInEnd, 0, ref a);
        double cycle = cfg.FlickerMs;
        AddKeyFrame(popInEnd + cycle * 0.1, rotations[0], ref a);
        AddKeyFrame(popInEnd + cycle * 0.5, rotations[1], ref a);
        AddKeyFrame(popInEnd + cycle * 0.7, rotations[2], ref a);
        AddKeyFrame(popInEnd + cycle, rotations[3], ref a);

        // 退出阶段：保持最后旋转不变（透明度归零）
        AddKeyFrame(totalEnd, rotations[3], ref a);
        return a;
    }

    /// <summary>
    /// Anchor 阶段的透明度动画：弹入 → 保持 → 消失。
    /// </summary>
    private static DoubleAnimationUsingKeyFrames BuildAnchorOpacityAnim(BurstConfig cfg)
    {
        var a = new DoubleAnimationUsingKeyFrames();
        double popInEnd = cfg.AnchorPopInMs;
        // Opacity stays at 1 through all flicker loops and reaches 0 at the same totalEnd as scale
        // and rotation, so its Completed event marks the anchor's end.
        double stableEnd = popInEnd + cfg.FlickerMs * cfg.FlickerLoops;
        double totalEnd = stableEnd + cfg.DisappearMs;

        a.KeyFrames.Add(new LinearDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.Zero)));
        a.KeyFrames.Add(new LinearDoubleKeyFrame(1, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(popInEnd))));
        a.KeyFrames.Add(new LinearDoubleKeyFrame(1, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(stableEnd))));
        a.KeyFrames.Add(new LinearDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(totalEnd))));
        return a;
    }

    /// <summary>
    /// 横向位移:按 ease-out 曲线逐点生成 21 个关键帧,开头快、结尾慢。
    ///
    /// 公式: x(t) = targetDx * Decelerate(t/duration)
    ///        Decelerate(x) = 1 - (1-x)^2
    /// </summary>
    private static DoubleAnimationUsingKeyFrames BuildLinearSKeyFrames(double targetDx, double durationMs)
    {
        var a = new DoubleAnimationUsingKeyFrames();
        const int samples = 20;
        // Twenty samples give 21 keyframes spaced by durationMs/20. For targetDx 200 and 1500 ms,
        // the key at 750 ms is 200 × Decelerate(0.5) = 150.
        for (int i = 0; i <= samples; i++)
        {
            double normTime = i / (double)samples;
            double x = targetDx * Decelerate(normTime);
            a.KeyFrames.Add(new LinearDoubleKeyFrame(x, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(normTime * durationMs))));
        }
        return a;
    }

    /// <summary>
    /// 纵向贝塞尔拱:用二次贝塞尔逐点生成 21 个关键帧。
    ///
    /// 公式: y(t) = 2*(1-u)*u*ph + u*u*targetDy, u = Decelerate(t/duration), ph = targetDy * arcHeightRatio
    /// </summary>
    private static DoubleAnimationUsingKeyFrames BuildBezierYKeyFrames(double targetDy, double arcHeightRatio, double durationMs)
    {
        var a = new DoubleAnimationUsingKeyFrames();
        const int samples = 20;
        // Control point of the curve. For targetDy −300 and ratio 0.3, ph is −90; at half time u
        // is 0.75, so y is −33.75 − 168.75 = −202.5. It ends at −300.
        double peakY = targetDy * arcHeightRatio;

        for (int i = 0; i <= samples; i++)
        {
            double normTime = i / (double)samples;
            // u 采用 ease-out 曲线
            double u = Decelerate(normTime);
            // 二次贝塞尔: B(u) = 2*(1-u)*u*ph + u*u*targetDy
            double t1 = (1 - u);
            double yPos = 2 * t1 * u * peakY + u * u * targetDy;
            a.KeyFrames.Add(new LinearDoubleKeyFrame(yPos, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(normTime * durationMs))));
        }

        return a;
    }

    /// <summary>
    /// 与 BuildLinearSKeyFrames/BuildBezierYKeyFrames 配套的缩放动画。
    /// 燃烧期(durationMs * burnHoldRatio)保持 startScale,之后线性缩小到 endScale。
    /// </summary>
    private static DoubleAnimationUsingKeyFrames BuildParticleScaleKeyFrames(double startScale, double endScale, double burnHoldRatio, double durationMs)
    {
        const int samples = 20;
        var a = new DoubleAnimationUsingKeyFrames();
        // For a duration of 1500 ms and a hold ratio of 0.7, the scale stays at startScale until
        // 1050 ms, then shrinks linearly to endScale at 1500 ms.
        double holdEnd = durationMs * burnHoldRatio;

        a.KeyFrames.Add(new LinearDoubleKeyFrame(startScale, KeyTime.FromTimeSpan(TimeSpan.Zero)));
        // 燃烧期保持 startScale
        a.KeyFrames.Add(new LinearDoubleKeyFrame(startScale, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(holdEnd))));
        // 末期线性缩小
        a.KeyFrames.Add(new LinearDoubleKeyFrame(endScale, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(durationMs))));

        return a;
    }

    /// <summary>
    /// 透明度进度:保持 InitialAlpha → 末期消退归零。
    /// cfg.ParticleFadeOutMs：距离结束前多少毫秒开始渐隐。
    /// </summary>
    private static DoubleAnimationUsingKeyFrames BuildParticleOpacityKeyFrames(double initialAlpha, double burnHoldRatio, double durationMs, BurstConfig cfg)
    {
        var a = new DoubleAnimationUsingKeyFrames();
        // 渐隐从距离结束前 ParticleFadeOutMs 开始
        double fadeStart = Math.Max(0, durationMs - cfg.ParticleFadeOutMs);

        a.KeyFrames.Add(new LinearDoubleKeyFrame(initialAlpha, KeyTime.FromTimeSpan(TimeSpan.Zero)));
        a.KeyFrames.Add(new LinearDoubleKeyFrame(initialAlpha, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(fadeStart))));
        // Ends at durationMs, like the movement and scale animations, so the Completed handler
        // fires after the particle's motion has finished.
        a.KeyFrames.Add(new LinearDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(durationMs))));
        return a;
    }

    /// <summary>
    /// ease-out 减速曲线:早期快、末期慢。
    /// 公式: Decelerate(t) = 1 - (1-t)^2
    /// </summary>
    private static double Decelerate(double t) => 1.0 - (1.0 - t) * (1.0 - t);

    #region Inner Classes

    /// <summary>
    /// Mutable per-burst state, reused across bursts. Generation only ever increases, so each
    /// callback can tell whether its burst is still the current one.
    /// </summary>
    private sealed class CanvasBurstSlot
    {
        /// <summary>
        /// Incremented on every retire; animation callbacks compare it with the value they
        /// captured.
        /// </summary>
        public int Generation;
        public bool IsActive;
        public long StartTick;
        /// <summary>
        /// Number of particle images whose opacity animation has not completed yet; the slot is
        /// retired when it reaches zero.
        /// </summary>
        public int ActiveParticles;
        public Point BurstPosition;
        public Image? AnchorImage;
        /// <summary>
        /// Holds the live particle images so that RetireSlot can stop and remove them if the burst
        /// is cut short.
        /// </summary>
        public readonly List<Image> ParticleImages = new();
    }

    #endregion

    #region Inner Types

    /// <summary>
    /// Holds one particle's parameters. Anchor and target offsets feed the keyframe builders, while
    /// X, Y, Scale, Alpha and ElapsedMs are the fields that ParticlePhysics.Update advances.
    /// </summary>
    private sealed class Particle
    {
        public double AnchorX { get; set; }
        public double AnchorY { get; set; }
        public double TargetDx { get; set; }
        public double TargetDy { get; set; }
        public double ArcHeightRatio { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Rotation { get; set; }
        public double StartScale { get; set; } = 1.0;
        public double EndScale { get; set; } = 0.15;
        public double Scale { get; set; } = 1.0;
        public double InitialAlpha { get; set; } = 1.0;
        public double Alpha { get; set; } = 1.0;
        public double BurnHoldRatio { get; set; } = 0.7;
        public DrawingImage? Image { get; set; }

        public double ElapsedMs { get; set; }
        public double DurationMs { get; set; } = 1500;
        public bool IsAlive => ElapsedMs < DurationMs;
        /// <summary>
        /// Fraction of the lifetime elapsed, clamped to the range 0 to 1; for example, ElapsedMs
        /// 750 of DurationMs 1500 gives 0.5.
        /// </summary>
        public double Progress => Math.Clamp(ElapsedMs / DurationMs, 0, 1);
    }

    private static class ParticlePhysics
    {
        public static void Update(Particle p, double deltaMs)
        {
            p.ElapsedMs += deltaMs;
            double t = p.Progress;

            // A parabola that is zero at t 0 and t 1 and peaks at ArcHeightRatio when t is 0.5.
            // With ratio 0.3 and TargetDy −300, Y at half time is AnchorY − 150 − 90.
            double arc = p.ArcHeightRatio * 4 * t * (1 - t);

            p.X = p.AnchorX + p.TargetDx * EaseOutCubic(t);
            p.Y = p.AnchorY + p.TargetDy * t - arc * Math.Abs(p.TargetDy);
            // Cubic ease-in keeps the scale near StartScale early and shrinks it quickly near the
            // end; at t 0.5 it has covered only 12.5 percent of the change.
            p.Scale = Lerp(p.StartScale, p.EndScale, EaseInCubic(t));

            double burn = p.BurnHoldRatio;
            if (t < burn)
            {
                p.Alpha = p.InitialAlpha;
            }
            else
            {
                // Alpha fades linearly over the remaining lifetime. With burn 0.7 and t 0.85, the
                // factor is 0.5, so alpha is half of InitialAlpha.
                p.Alpha = Lerp(p.InitialAlpha, 0, (t - burn) / (1 - burn));
            }

        }

        private static double Lerp(double a, double b, double t) => a + (b - a) * t;

        private static double EaseOutCubic(double t) => 1 - Math.Pow(1 - t, 3);

        private static double EaseInCubic(double t) => t * t * t;
    }

    /// <summary>
    /// Anchor 阶段状态(锚点 emoji 的 弹入 + 抖动 + 消失 三段)。
    ///
    /// 阶段 1: 弹入(0 → PopInMs)
    ///     Alpha 按 ease-out 0→1,Scale 保持 ScaleInitial
    ///
    /// 阶段 2: 抖动(循环 FlickerLoops 轮,每轮 FlickerMs)
    ///     4 组独立随机角度 R1..R4（±jitterDeg）
    ///     每轮 10% / 50% / 70% / 100% 处依次到达 R1..R4,
    ///     Scale: 压缩 → 峰值 → 回正 → 预炸
    ///
    /// 阶段 3: 消失(DisappearMs)
    ///     Scale 从预炸缩放缩小到 0.1, Angle 保持 R4, Alpha 线性 1→0。
    /// </summary>
    private sealed class AnchorState
    {
        /// <summary>
        /// Output of AnchorPhysics.Update: scale, alpha, rotation and visibility for the current
        /// elapsed time.
        /// </summary>
        public double Scale { get; set; } = 1.1;
        public double Alpha { get; set; } = 1.0;
        public double Rotation { get; set; }
        public bool Visible { get; set; }

        /// <summary>总累计时长(弹入 + 抖动 + 消失), 单位 ms。</summary>
        public double ElapsedMs { get; set; }

        /// <summary>
        /// 4 次抖动的角度 R1..R4,由调用方通过 AnchorPhysics.CreateRotations 随机生成,
        /// 让不同点击产生不同视觉效果。
        /// </summary>
        public double[] LoopRotations { get; set; } = new double[4];

        /// <summary>
        /// AnchorPhysics.Update uses this fixed 1 ms pop-in, not the configured AnchorPopInMs that
        /// the keyframe builders use.
        /// </summary>
        public const double PopInMs = 1;
    }

    private static class AnchorPhysics
    {
        /// <summary>消失阶段的目标缩放倍率。</summary>
        private const double DisappearEndScale = AnchorScaleDisappearEndScale;

        /// <returns>true 表示 anchor 已消失,需要从层级移除</returns>
        public static bool Update(AnchorState s, double deltaMs, BurstConfig cfg)
        {
            // Elapsed time accumulates across calls, and each call derives the current phase from
            // the total alone.
            s.ElapsedMs += deltaMs;

            double t = s.ElapsedMs;
            double popInEnd = AnchorState.PopInMs;
            double flickerEnd = popInEnd + cfg.FlickerMs * cfg.FlickerLoops;
            double disappearEnd = flickerEnd + cfg.DisappearMs;

            double scaleComp = cfg.ScaleCompressed;
            double scaleNeut = cfg.ScaleNeutral;
            double scaleInit = cfg.ScaleInitial;
            double scalePeak = cfg.ScalePeak;
            double scalePre = cfg.ScalePreBurst;

            if (t < popInEnd)
            {
                double p = EaseOut(Math.Clamp(t / popInEnd, 0, 1));
                s.Scale = scaleInit;
                s.Alpha = p;
                s.Rotation = 0;
                s.Visible = p > 0;
                return false;
            }

            if (t < flickerEnd)
            {
                // Taking the remainder modulo FlickerMs repeats the cycle on every loop. At 10
                // percent, 50 percent, 70 percent and 100 percent of a cycle, scale and angle
                // reach their next targets.
                double phase = Math.Clamp(((t - popInEnd) % cfg.FlickerMs) / cfg.FlickerMs, 0, 1);

                // Copies the four angles, so LoopRotations must hold at least four entries here.
                Span<double> jitter = stackalloc double[4] { s.LoopRotations[0], s.LoopRotations[1], s.LoopRotations[2], s.LoopRotations[3] };

                double scale;
                double rot;
                if (phase < 0.1)
                {
                    (scale, rot) = (Lerp(scaleInit, scaleComp, phase / 0.1),
                                     Lerp(0, jitter[0], phase / 0.1));
                }
                else if (phase < 0.5)
                {
                    (scale, rot) = (Lerp(scaleComp, scalePeak, (phase - 0.1) / 0.4),
                                     Lerp(jitter[0], jitter[1], (phase - 0.1) / 0.4));
                }
                else if (phase < 0.7)
                {
                    (scale, rot) = (Lerp(scalePeak, scaleNeut, (phase - 0.5) / 0.2),
                                     Lerp(jitter[1], jitter[2], (phase - 0.5) / 0.2));
                }
                else
                {
                    (scale, rot) = (Lerp(scaleNeut, scalePre, (phase - 0.7) / 0.3),
                                     Lerp(jitter[2], jitter[3], (phase - 0.7) / 0.3));
                }

                s.Scale = scale;
                s.Alpha = 1;
                s.Rotation = rot;
                s.Visible = true;
                return false;
            }

            // The comparison is inclusive, so the call that lands exactly on disappearEnd still
            // draws the last frame, at alpha 0 and scale 0.1.
            if (t <= disappearEnd)
            {
                double disappearProgress = Math.Clamp((t - flickerEnd) / cfg.DisappearMs, 0, 1);
                double prevScale = scalePre;
                s.Scale = Lerp(prevScale, DisappearEndScale, disappearProgress);
                s.Alpha = 1 - disappearProgress;
                // 抖动最终角度（保持不变，到透明度归零为止）
                s.Rotation = s.LoopRotations.Length > 0 ? s.LoopRotations[3] : 0;
                // Hidden once alpha drops to 0.01 or below, slightly before the fade completes.
                s.Visible = s.Alpha > 0.01;
                return false;
            }

            s.Visible = false;
            // Reached only after the whole timeline has passed. The true result tells the caller
            // to remove the anchor.
            return true;
        }

        /// <summary>
        /// 随机生成 4 次抖动角度(±jitterDeg,默认 7.5°)。
        /// 每次 StartAnchorPhase 生成新的一组。
        /// </summary>
        public static double[] CreateRotations(Random rng, double jitterDeg = 7.5)
        {
            // NextDouble lies in [0, 1), so each angle lies in [−jitterDeg, jitterDeg); for 7.5, a
            // draw of 0.2 gives −4.5 degrees.
            return new[]
            {
                rng.NextDouble() * jitterDeg * 2 - jitterDeg,
                rng.NextDouble() * jitterDeg * 2 - jitterDeg,
                rng.NextDouble() * jitterDeg * 2 - jitterDeg,
                rng.NextDouble() * jitterDeg * 2 - jitterDeg,
            };
        }

        private static double Lerp(double a, double b, double t) => a + (b - a) * t;

        private static double EaseOut(double t) => 1 - (1 - t) * (1 - t);
    }

    private static class ParticleFactory
    {
        /// <summary>基准粒子大小(px),未指定粒子大小时使用。粒子缩放比例基于此值计算。</summary>
        private const double BaseSizePx = 36;
        /// <summary>最大偏移(无配置时的默认值)。</summary>
        private const double DefaultMaxDistPx = 257.0;

        /// <summary>
        /// 按大/中/小三层生成粒子。阈值/距离从 options.Config 读取，为 null 时使用默认值。
        /// </summary>
        public static List<Particle> CreateBurst(double cx, double cy, BurstOptions options)
        {
            // A non-positive size falls back to 36 px, so startScale = font / pSize stays finite.
            double pSize = options.ParticleSize > 0 ? options.ParticleSize : BaseSizePx;
            int count = options.Count;
            BurstConfig cfg = options.Config!; // Config 可能为 null，下方用 null 判断
            var rng = new Random();

            // 大粒子(60-72px,4-5个) / 中粒子(52-60px,7-8个) / 小粒子(32-52px,12-14个)
            int largeCount = rng.Next(4, 6);
            int mediumCount = rng.Next(7, 9);
            int smallCount = rng.Next(12, 15);
            if (count > 0)
            {
                // 按比例缩放到用户指定的数量
                double ratio = (double)count / (largeCount + mediumCount + smallCount);
                largeCount = Math.Max(1, (int)(largeCount * ratio));
                mediumCount = Math.Max(1, (int)(mediumCount * ratio));
                smallCount = Math.Max(1, (int)(smallCount * ratio));
            }

            var image = options.Image;
            var list = new List<Particle>(largeCount + mediumCount + smallCount);

            // 已使用的方向角,用于错开粒子方向
            var usedDirAngles = new List<double>();
            // These fallbacks apply only when no config is supplied. StartAnchorPhase always
            // passes _config, so its values are used there.
            double maxDistX = cfg?.MaxDistanceX ?? DefaultMaxDistPx;
            double maxDistY = cfg?.MaxDistanceY ?? DefaultMaxDistPx;
            double distScale = cfg?.ParticleDistanceScale ?? 1.4;

            // Large tier: 60–72 px, tilt up to 15 degrees by default, a base duration of 1100–1600
            // ms scaled by 0.75.
            AddTier(list, rng, largeCount,
                60, 72,
                cfg?.LargeMaxTiltDeg ?? 15d,
                cfg?.LargeDistMin ?? 245, cfg?.LargeDistMax ?? 370, cfg?.LargeDistBoost ?? 1.6,
                1100, 1600, 0.75,
                cx, cy, image, usedDirAngles,
                pSize, maxDistX, maxDistY, distScale);

            // Medium tier: 52–60 px, with moderate spread and durations scaled by 0.82.
            AddTier(list, rng, mediumCount,
                52, 60,
                cfg?.MediumMaxTiltDeg ?? 22d,
                cfg?.MediumDistMin ?? 210, cfg?.MediumDistMax ?? 315, cfg?.MediumDistBoost ?? 1.3,
                1250, 1850, 0.82,
                cx, cy, image, usedDirAngles,
                pSize, maxDistX, maxDistY, distScale);

            // Small tier: 32–52 px, with the widest default tilt of 50 degrees and unscaled
            // durations of 1400–2200 ms.
            AddTier(list, rng, smallCount,
                32, 52,
                cfg?.SmallMaxTiltDeg ?? 50d,
                cfg?.SmallDistMin ?? 145, cfg?.SmallDistMax ?? 300, cfg?.SmallDistBoost ?? 1.0,
                1400, 2200, 1.0,
                cx, cy, image, usedDirAngles,
                pSize, maxDistX, maxDistY, distScale);

            return list;
        }

        private static void AddTier(
            List<Particle> list,
            Random rng,
            int count,
            double fontMin,
            double fontMax,
            double maxTiltDeg,
            double distMin,
            double distMax,
            double distBoost,
            double durMinMs,
            double durMaxMs,
            double durScale,
            double cx,
            double cy,
            DrawingImage image,
            List<double> usedAngles,
            double pSize,
            double maxDistX,
            double maxDistY,
            double distScale = 1.0)
        {
            for (int i = 0; i < count; i++)
            {
                double font = fontMin + rng.NextDouble() * (fontMax - fontMin);
                // Normalised position in the tier's size range, from 0 (smallest) to almost 1.
                // Larger particles travel farther and end sooner.
                double sizeRatio = (font - fontMin) / Math.Max(1, fontMax - fontMin);

                // A 66 px large particle with a base size of 36 gives a start scale of about 1.83;
                // its end scale is 10–25 percent of that.
                double startScale = font / pSize;
                double endScale = startScale * (0.10 + rng.NextDouble() * 0.15);

                double dir = PickDir(rng, maxTiltDeg, usedAngles);
                // The direction is in degrees from straight up. The angle is converted to radians
                // for the trigonometry and kept in degrees as the particle's Rotation.
                double theta = dir * Math.PI / 180.0;

                // Default large tier, sizeRatio 0.5, dir 10 degrees, jitter 1.0: 307.5 × 1.6 ×
                // 0.844 × 1.4 ≈ 581 px.
                double dist = (distMin + sizeRatio * (distMax - distMin))
                              * distBoost * AngleEff(Math.Abs(dir))
                              * (0.85 + rng.NextDouble() * 0.35)
                              * distScale; // 用户配置的扩散距离缩放
                // Each axis is clamped separately. In the example, dx is about 101 px, while the
                // vertical distance of about 573 px is cut to 257, giving dy −257 (upward on the
                // canvas).
                double tdx = Math.Sign(Math.Sin(theta)) * Math.Min(Math.Abs(Math.Sin(theta) * dist), maxDistX);
                double tdy = Math.Sign(-Math.Cos(theta)) * Math.Min(Math.Abs(Math.Cos(theta) * dist), maxDistY);

                // Smaller particles last longer. A large particle with sizeRatio 0.5 and jitter
                // 0.9 computes to about 911 ms, which the clamp raises to 1000.
                double dur = Math.Clamp((durMinMs + (1 - sizeRatio) * (durMaxMs - durMinMs))
                                * durScale * (0.9 + rng.NextDouble() * 0.2), 1000, 2200);

                list.Add(new Particle
                {
                    AnchorX = cx,
                    AnchorY = cy,
                    X = cx,
                    Y = cy,
                    TargetDx = tdx,
                    TargetDy = tdy,
                    ArcHeightRatio = 0.25 + rng.NextDouble() * 0.15,
                    StartScale = startScale,
                    EndScale = endScale,
                    Scale = startScale,
                    InitialAlpha = 0.8 + rng.NextDouble() * 0.2,
                    Alpha = 1.0,
                    Rotation = dir,
                    Image = image,
                    DurationMs = dur,
                    BurnHoldRatio = 0.58 + rng.NextDouble() * 0.24
                });
            }
        }

        private static double PickDir(Random rng, double maxTiltDeg, List<double> used)
        {
            double dir = 0;
            for (int tries = 0; tries < 30; tries++)
            {
                // The result is a tilt within ±maxTiltDeg plus up to ±3 degrees of extra noise, so
                // it can slightly exceed the tier's limit.
                double v = (rng.NextDouble() * 2 - 1) * maxTiltDeg + (rng.NextDouble() * 2 - 1) * 3.0;
                dir = v;
                // Accepts the first draw that is at least 10 degrees from every used direction.
                // After 30 failed tries, the last draw is kept anyway.
                bool farEnough = !used.Any(a => Math.Abs(a - v) < 10);
                if (farEnough)
                {
                    break;
                }
            }
            // Every chosen direction is recorded, including fallback ones, so that later particles
            // spread around it.
            used.Add(dir);
            return dir;
        }

        private static double AngleEff(double deg)
        {
            if (deg <= 45)
            {
                // Rises from 0.8 at 0 degrees to 1.0 at 45 degrees; for example, 10 degrees gives
                // about 0.844.
                return Math.Clamp(0.8 + (deg / 45.0) * 0.2, 0.6, 1.0);
            }
            else // 角度大于 45 度时距离递减
            {
                // Falls from 1.0 at 45 degrees to 0.6 at 90 degrees; the clamp keeps steeper
                // angles at 0.6.
                return Math.Clamp(1.0 - ((deg - 45) / 45.0) * 0.4, 0.6, 1.0);
            }
        }

        /// <summary>爆发配置参数。具体字段见 <see cref="BurstConfig"/>，为 <c>null</c> 时使用默认值。</summary>
        internal readonly record struct BurstOptions(
            double ParticleSize,
            int Count,
            DrawingImage? Image = null,
            BurstConfig? Config = null);
    }
    #endregion
}
