/*
 * Holds the tunable numbers for a burst animation: an anchor's size, timing and scale targets,
 * then the size, count and flight limits of particles that fly out of it. Flight distances come in
 * three tiers, each with its own distance range, boost and tilt. All values are settable
 * properties with defaults. The one exception is the fade-out duration, which has no setter and is
 * read from the feature flag service's emoji animation config on every access.
 */
using RoomsHost.Common.Services;

namespace RoomsHost.UserControls.BulletReaction
{
    public sealed class BurstConfig
    {
        // --------------------------
        // 动画时序
        // --------------------------

        // 锚点总尺寸（64×64）
        public double AnchorSize { get; set; } = 64.0;

        // 锚点“预显形”时常
        public double AnchorPopInMs { get; set; } = 1.0;

        // 闪烁总时长
        public double FlickerMs { get; set; } = 2800.0;

        // 闪烁循环次数
        public double FlickerLoops { get; set; } = 1.0;

        // 锚点消失时长
        public double DisappearMs { get; set; } = 240.0;

        // 缩放目标倍率（初始/回中=1.0，压缩=0.6，峰值=1.375，预爆=1.62）
        public double ScaleInitial { get; set; } = 1.0;
        /// <summary>
        /// These are multipliers of the initial 1.0: the compressed target of 0.6 is 60% of it, and
        /// the pre-burst target of 1.62 is 162%.
        /// </summary>
        public double ScaleCompressed { get; set; } = 0.6;
        public double ScalePeak { get; set; } = 1.375;
        public double ScaleNeutral { get; set; } = 1.0;
        public double ScalePreBurst { get; set; } = 1.62;

        // 旋转 / 粒子扰动
        public double RotationJitterDeg { get; set; } = 15.0 / 2.0; // = 7.5°

        // --------------------------
        // 目标与分布
        // --------------------------

        // 粒子尺寸（36×36）
        public double ParticleSize { get; set; } = 36.0;

        // 粒子数量
        public int ParticleCount { get; set; } = -1;

        // 粒子飞散尺度上限（左右 192，上下 1000）
        public double MaxDistanceX { get; set; } = 192.0;
        public double MaxDistanceY { get; set; } = 1000.0;

        // 分档飞散参数
        public double LargeDistMin { get; set; } = 245.0;
        /// <summary>
        /// Each tier pairs a min/max distance with a boost multiplier and a maximum tilt in
        /// degrees. The tilt grows as the tier shrinks, from 15 for large to 50 for small, while
        /// the boost falls from 1.6 to 1.0.
        /// </summary>
        public double LargeDistMax { get; set; } = 370.0;
        public double LargeDistBoost { get; set; } = 1.6;
        public double LargeMaxTiltDeg { get; set; } = 15.0;

        public double MediumDistMin { get; set; } = 210.0;
        public double MediumDistMax { get; set; } = 315.0;
        public double MediumDistBoost { get; set; } = 1.3;
        public double MediumMaxTiltDeg { get; set; } = 22.0;

        public double SmallDistMin { get; set; } = 145.0;
        public double SmallDistMax { get; set; } = 300.0;
        public double SmallDistBoost { get; set; } = 1.0;
        public double SmallMaxTiltDeg { get; set; } = 50.0;

        // 限流
        public int MaxConcurrentBursts { get; set; } = 10;

        public double ParticleDistanceScale { get; set; } = 1.5;

        // 粒子拖尾/消失
        public double ParticleFadeOutMs => CommonServiceCenter.RoomsFeatureFlagService.EmojiAnimationConfig.FadeOutSpeed;
    }
}
