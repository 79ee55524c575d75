using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Collections.Concurrent;
using System.Windows;
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Models;
using RoomsHost.Common.Services;
using RoomsHost.Service;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;
using System.Windows.Threading;
using Ixvalin;

namespace RoomsHost.UserControls.BulletReaction;

/// <summary>
/// 会中飘出 emoji 动画及烟花爆发动画的容器.
/// </summary>
public class EmojiContainer : RoomsUserControl
{
    public const double BulletReactionWith = 480;
    public const double BulletReactionHeight = 810;

    /// <summary>
    /// A queued reaction older than 3 s is discarded when dequeued and never shown, so a backlog
    /// built up behind the 100 ms emission pace cannot play late.
    /// </summary>
    public const int EmojiFreshnessWindowMilliseconds = 3_000;
    public const int EmojiEmissionIntervalMilliseconds = 100;
    public const int EmojiFireworkTimerIntervalMilliseconds = 3_000;
    /// <summary>
    /// The last two lanes used are skipped when picking the next one, so consecutive emojis do not
    /// stack in one column.
    /// </summary>
    private const int OffsetIndexAvoidRecentCount = 2;

    private readonly Queue<BulletReactionEntity> _emojiItems = new();
    private readonly Stack<EmojiItem> _emojiItemPool = new();
    private readonly List<int> _recentOffsetIndex = new();

    // 浮动 emoji 的承载层: Grid + EmojiItem.
    private readonly Grid _contentEmojiGrid = new();
    private readonly Grid _rootGrid = new();
    private readonly EmojiBurstCanvas _emojiBurstCanvas = new();
    private readonly DispatcherTimer _emojiEmissionTimer = new(DispatcherPriority.Background);
    private readonly DispatcherTimer _emojiFireworkTimer = new(DispatcherPriority.Background);

    /// <summary>
    /// Nine horizontal lanes 48 px apart, from 50 to 434, all within the 480-wide emoji grid.
    /// </summary>
    private readonly List<double> _offsetXs = new()
    {
        50, 98, 146, 194, 242, 290, 338, 386, 434
    };
    private readonly Random _randomOffsetX = new();

    private readonly Dictionary<string, int> _fireworkEmojiSnapshot = new();
    private int _burstRateThreshold = 5;

    // 默认使用内置值，FeatureFlag 配置值优先
    private List<string> _burstBlackList = new();
    public EmojiContainer()
    {
        _emojiBurstCanvas.Width = 1920;
        _emojiBurstCanvas.Height = 1080;
        _emojiBurstCanvas.VerticalAlignment = VerticalAlignment.Top;
        _emojiBurstCanvas.HorizontalAlignment = HorizontalAlignment.Left;
        _contentEmojiGrid.Width = BulletReactionWith;
        _contentEmojiGrid.Height = BulletReactionHeight;
        _contentEmojiGrid.VerticalAlignment = VerticalAlignment.Top;
        _contentEmojiGrid.HorizontalAlignment = HorizontalAlignment.Left;
        _rootGrid.Children.Add(_contentEmojiGrid);
        _rootGrid.Children.Add(_emojiBurstCanvas);
        Content = _rootGrid;
        // Collapsed while empty so the overlay does not intercept mouse events on the meeting
        // view.
        Visibility = Visibility.Collapsed; // 为空时隐藏，避免覆盖层拦截鼠标事件
        _emojiEmissionTimer.Interval = TimeSpan.FromMilliseconds(EmojiEmissionIntervalMilliseconds);
        _emojiEmissionTimer.Tick += OnEmojiEmissionTimerTick;
        _emojiFireworkTimer.Tick += OnEmojiFireworkTimerTick;
    }

    protected override void OnInitialize(LogTransInfo logTransInfo)
    {
        base.OnInitialize(logTransInfo);
        _emojiBurstCanvas.Init();

        // Subscribe first, then read the current state, so entering a meeting before
        // initialization still starts the overlay.
        ServiceCenter.RoomsBeldavoMeetingService.OnInMeetingStatusChanged += OnInMeetingStatusChanged;
        if (ServiceCenter.RoomsBeldavoMeetingService.IsInMeeting)
        {
            DoInMeetingStatusChanged(logTransInfo, true);
        }
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        ServiceCenter.RoomsBeldavoMeetingService.OnInMeetingStatusChanged -= OnInMeetingStatusChanged;

        CleanEmojiItems(logTransInfo);
        StopFireworkEmoji(logTransInfo);

        base.OnClean(logTransInfo);
    }

    private void OnInMeetingStatusChanged(object? sender, TransEntity<bool> e)
    {
        // The status event may come from a non-UI thread; timers, children and Visibility must be
        // touched on the dispatcher.
        Dispatcher.InvokeAsync(() => DoInMeetingStatusChanged(e.LogTransInfo, e.Data));
    }

    private void DoInMeetingStatusChanged(LogTransInfo logTransInfo, bool isInMeeting)
    {
        LogTransInfo localLogTransInfo = new LogTransInfo(logTransInfo);
        bool isSupportNextGenEmoji = CommonServiceCenter.RoomsFeatureFlagService.IsSupportNextGenEmoji.Value;
        bool isSupportEmojiBurstAnimation = CommonServiceCenter.RoomsFeatureFlagService.IsSupportEmojiBurstAnimation.Value;

        LogInfo($"Start,IsInMeeting={isInMeeting},IsSupportNextGenEmoji={isSupportNextGenEmoji},IsSupportBulletReaction={isSupportEmojiBurstAnimation}", localLogTransInfo);
        // Always tear down before setting up. The handlers are removed before being added again,
        // so a repeated "in meeting" event leaves exactly one subscription and no leftover emojis
        // or bursts.
        CleanEmojiItems(localLogTransInfo);
        StopFireworkEmoji(localLogTransInfo);

        if (!isInMeeting)
        {
            LogInfo($"End,IsInMeeting={isInMeeting}", localLogTransInfo);
            return;
        }

        if (!isSupportNextGenEmoji)
        {
            LogInfo("NextGenEmoji is not supported,Skip", localLogTransInfo);
            return;
        }

        // Floating emojis need only NextGenEmoji. Fireworks also need the burst-animation flag.
        ServiceCenter.RoomsBeldavoMeetingService.Controller.OnBulletReactionAdd += OnBulletReactionAdd;
        if (isSupportEmojiBurstAnimation)
        {
            StartFireworkEmoji(localLogTransInfo);
        }

        Visibility = Visibility.Visible;
        LogInfo($"End,IsInMeeting={isInMeeting}", localLogTransInfo);
    }

    public void StartFireworkEmoji(LogTransInfo logTransInfo)
    {
        LogTransInfo localLogTransInfo = new LogTransInfo(logTransInfo);

        // Counts from before this start must not trigger a burst.
        _fireworkEmojiSnapshot.Clear();
        // ChargeUpDuration is the period over which counts are collected before each burst
        // decision.
        int intervalMilliseconds = CommonServiceCenter.RoomsFeatureFlagService.EmojiAnimationConfig.ChargeUpDuration;
        _burstRateThreshold = CommonServiceCenter.RoomsFeatureFlagService.EmojiAnimationConfig.BurstRateThreshold;
        _burstBlackList = CommonServiceCenter.RoomsFeatureFlagService.EmojiAnimationConfig.GetBlacklist();
        _emojiFireworkTimer.Interval = TimeSpan.FromMilliseconds(intervalMilliseconds);
        _emojiFireworkTimer.Start();

        // 订阅汇总数据更新事件
        ServiceCenter.RoomsBeldavoMeetingService.Controller.OnReactionChanged += OnReactionChanged;

        // 订阅突发动画事件
        _emojiBurstCanvas.OnBurstStarted += OnBurstStarted;
        _emojiBurstCanvas.OnAllBurstCompleted += OnAllBurstCompleted;

        LogInfo($"Success,IntervalMilliseconds={intervalMilliseconds},BurstRateThreshold={_burstRateThreshold},BurstBlackList={string.Join(",", _burstBlackList)}", localLogTransInfo);
    }

    private void OnBurstStarted(object? sender, LogTransInfo logTransInfo)
    {
        // A burst clears all floating emojis and empties the pool. Incoming reactions are also
        // ignored while the burst runs (see EnqueueBulletReactions).
        RemoveAllEmojiItems(logTransInfo);
        LogInfo("Success", logTransInfo);
    }

    private void OnAllBurstCompleted(object? sender, LogTransInfo logTransInfo)
    {
        LogInfo("Success", logTransInfo);
    }

    public void StopFireworkEmoji(LogTransInfo logTransInfo)
    {
        LogTransInfo localLogTransInfo = new LogTransInfo(logTransInfo);

        // 取消订阅
        ServiceCenter.RoomsBeldavoMeetingService.Controller.OnReactionChanged -= OnReactionChanged;
        _emojiBurstCanvas.OnBurstStarted -= OnBurstStarted;
        _emojiBurstCanvas.OnAllBurstCompleted -= OnAllBurstCompleted;

        // 停止 Timer 和动画
        _emojiFireworkTimer.Stop();
        _emojiBurstCanvas.StopAllBursts();
        _fireworkEmojiSnapshot.Clear();

        LogInfo("Success", localLogTransInfo);
    }

    private void CleanEmojiItems(LogTransInfo logTransInfo)
    {
        LogTransInfo localLogTransInfo = new LogTransInfo(logTransInfo);
        LogInfo("Start", localLogTransInfo);
        ServiceCenter.RoomsBeldavoMeetingService.Controller.OnBulletReactionAdd -= OnBulletReactionAdd;
        _emojiEmissionTimer.Stop();
        Visibility = Visibility.Collapsed; // 为空时隐藏，避免覆盖层拦截鼠标事件
        RemoveAllEmojiItems(localLogTransInfo);
        LogInfo("End", localLogTransInfo);
    }

    private void RemoveAllEmojiItems(LogTransInfo logTransInfo)
    {
        LogTransInfo localLogTransInfo = new LogTransInfo(logTransInfo);
        LogInfo($"Start,emojiItems Count={_emojiItems.Count},emojiItemPool Count={_emojiItemPool.Count}", localLogTransInfo);
        // EmojiItem.Clean 会将自身从 _contentEmojiGrid 移除, 其他子元素直接移除.
        while (_contentEmojiGrid.Children.Count > 0)
        {
            try
            {
                if (_contentEmojiGrid.Children[0] is EmojiItem emojiItem)
                {
                    emojiItem.Clean();
                    LogInfo("Stop,Remove," + emojiItem.KeyWord, localLogTransInfo);
                }
                else
                {
                    _contentEmojiGrid.Children.RemoveAt(0);
                }
            }
            catch (Exception ex)
            {
                LogInfo($"Stop,Remove,{ex}", localLogTransInfo);
            }
        }

        // Items and pool are dropped together. Pooled items already removed from the grid must not
        // be reused.
        _emojiItems.Clear();
        _emojiItemPool.Clear();
        _recentOffsetIndex.Clear();
        _contentEmojiGrid.Children.Clear();
        LogInfo($"End,emojiItems Count={_emojiItems.Count},emojiItemPool Count={_emojiItemPool.Count}", localLogTransInfo);
    }

    /// <summary>
    /// Counts reactions per code on the calling thread, e.g. codes [a, a, b] give a=2, b=1. Only
    /// the prepared results are handed to the UI thread.
    /// </summary>
    private void OnBulletReactionAdd(List<BulletReaction> reactions)
    {
        Dictionary<string, int> aggregatedReactions = new Dictionary<string, int>();
        foreach (var reaction in reactions)
        {
            if (aggregatedReactions.ContainsKey(reaction.code))
            {
                aggregatedReactions[reaction.code]++;
            }
            else
            {
                aggregatedReactions[reaction.code] = 1;
            }
        }
        Dispatcher.InvokeAsync(() =>
        {
            EnqueueBulletReactions(reactions);
            AddAggregatedReactions(aggregatedReactions);
        });
    }

    private void OnReactionChanged(IMeetingReactionModel model)
    {
        var aggregatedReactions = model.getAggregatedReactions();

        Dispatcher.InvokeAsync(() =>
        {
            AddAggregatedReactions(aggregatedReactions);
        });
    }

    private void EnqueueBulletReactions(List<BulletReaction> reactions)
    {
        var transInfo = new LogTransInfo();
        // During an active burst, new floating emojis are dropped. Their counts still reach the
        // snapshot through AddAggregatedReactions.
        if (_emojiBurstCanvas.ActiveBurstCount > 0)
        {
            LogInfo($"Return,ignore reactions,Active bursts in progress,Count={_emojiBurstCanvas.ActiveBurstCount}", transInfo);
            return;
        }

        foreach (var reaction in reactions)
        {
            string currentKeyWord = $"(id={reaction.id},participantId={reaction.participantId},isMe={reaction.isMe},displayName={reaction.displayName.SensitiveDesensitization()},action={reaction.code})";
            BulletReactionEntity item = new(reaction);
            if (item.EmojiImage == null)
            {
                LogInfo($"EmojiImage is null,Cache Count={_emojiItems.Count},Current={currentKeyWord}", transInfo);
                continue;
            }

            _emojiItems.Enqueue(item);
            LogInfo($"EmojiImage Enqueue,Cache Count={_emojiItems.Count},Current={currentKeyWord}", transInfo);
        }

        if (_emojiItems.Count > 0 && !_emojiEmissionTimer.IsEnabled)
        {
            _emojiEmissionTimer.Start();
        }
    }

    /// <summary>
    /// Adds counts into the firework snapshot, skipping blacklisted codes. Example: snapshot a=3
    /// plus input a=2, b=1 gives a=5, b=1.
    /// </summary>
    private void AddAggregatedReactions(Dictionary<string, int> aggregatedReactions)
    {
        string emojisStr = string.Join(",", aggregatedReactions.Select(x => $"{x.Key}={x.Value}"));
        LogInfo("Start,aggregatedReactions:" + emojisStr);
        foreach (var item in aggregatedReactions.Keys)
        {
            if (!_burstBlackList.Contains(item))
            {
                if (!_fireworkEmojiSnapshot.ContainsKey(item))
                {
                    _fireworkEmojiSnapshot[item] = 0;
                }
                _fireworkEmojiSnapshot[item] += aggregatedReactions[item];
            }
        }
        emojisStr = string.Join(",", _fireworkEmojiSnapshot.Select(x => $"{x.Key}={x.Value}"));
        LogInfo("End,Current FireworkEmojiSnapshot:" + emojisStr);
    }

    private void OnEmojiEmissionTimerTick(object? sender, EventArgs e)
    {
        // Stops when a tick shows nothing or the queue is drained. EnqueueBulletReactions restarts
        // the timer on new input.
        if (!ShowNextEmoji(new LogTransInfo()) || _emojiItems.Count == 0)
        {
            _emojiEmissionTimer.Stop();
        }
    }

    private void OnEmojiFireworkTimerTick(object? sender, EventArgs e)
    {
        LogTransInfo transInfo = new LogTransInfo();
        // 上一轮爆发尚未全部播完时, 清空快照并跳过本 tick.
        if (_emojiBurstCanvas.ActiveBurstCount > 0)
        {
            _fireworkEmojiSnapshot.Clear();
            LogInfo($"Return,Active bursts in progress,Count={_emojiBurstCanvas.ActiveBurstCount}", transInfo);
            return;
        }

        string emojisStr = string.Join(",", _fireworkEmojiSnapshot.Select(x => $"{x.Key}={x.Value}"));
        LogInfo($"Start,Current FireworkEmojiSnapshot:{emojisStr},BurstRateThreshold={_burstRateThreshold}", transInfo);

        // 筛选 >= burstRateThreshold 的 emoji,按数量降序(stable sort) 取前 3 个
        var candidates = _fireworkEmojiSnapshot.Where(x => x.Value >= _burstRateThreshold).OrderByDescending(x => x.Value).Take(3).Select(x => x.Key).ToList();

        // 清空快照
        _fireworkEmojiSnapshot.Clear();

        if (candidates.Count == 0)
        {
            LogInfo("Return,No emojis to burst", transInfo);
            return;
        }

        emojisStr = string.Join(",", candidates.Select(x => x));
        LogInfo($"Emojis to burst: {emojisStr}", transInfo);

        // 在随机位置触发爆发动画
        _emojiBurstCanvas.TriggerBurstAtRandomPosition(transInfo, candidates);

        LogInfo("End", transInfo);
    }

    /// <summary>
    /// Returns false when nothing fresh is left; the emission timer then stops.
    /// </summary>
    private bool ShowNextEmoji(LogTransInfo logTransInfo)
    {
        LogTransInfo localLogTransInfo = new LogTransInfo(logTransInfo);
        if (!TryDequeueFreshEmoji(localLogTransInfo, out BulletReactionEntity reactionEntity))
        {
            return false;
        }

        if (reactionEntity.EmojiImage == null)
        {
            return false;
        }

        EmojiItem emojiItem = RentEmojiItem();
        emojiItem.Apply(reactionEntity, GetNextOffsetX());
        LogInfo($"Play {emojiItem.KeyWord},Cache Count={_emojiItems.Count}", localLogTransInfo);
        return true;
    }

    /// <summary>
    /// 出队一条未过期(timeStamp 距今 &lt; 3s)的反应实体; 过期的丢弃并继续找下一条, 队列空则回 false.
    /// </summary>
    /// <param name="transToken">日志追踪信息.</param>
    /// <param name="reactionEntity">出参, 输出查询到的反应实体.</param>
    /// <returns>true 表示找到一条 3s 内的最新点赞; false 表示 queue 已空或只剩过期条目.</returns>
    private bool TryDequeueFreshEmoji(LogTransInfo transToken, out BulletReactionEntity reactionEntity)
    {
        reactionEntity = default;
        // FIFO order. Stale entries are consumed and logged until a fresh one is found or the
        // queue is empty.
        while (_emojiItems.TryDequeue(out var item))
        {
            if (!DateTimeUtil.CheckUtcTimeoutByMilliseconds(item.TimeStamp, EmojiFreshnessWindowMilliseconds))
            {
                reactionEntity = item;
                return true;
            }
            var elapsedMs = (int)(DateTime.UtcNow - item.TimeStamp).TotalMilliseconds;
            LogInfo($"Discard stale emoji,{item.EmojiString},{item.DisplayName.SensitiveDesensitization()},elapsed={elapsedMs}ms", transToken);
        }
        return false;
    }

    /// <summary>
    /// Tries up to 18 random draws to find a lane outside the recent list. If every draw hits a
    /// recent lane, the last draw is used and the recent list stays unchanged.
    /// </summary>
    private double GetNextOffsetX()
    {
        int index = 0;
        for (int i = 0; i < _offsetXs.Count * 2; i++)
        {
            index = _randomOffsetX.Next(_offsetXs.Count);
            if (_recentOffsetIndex.Contains(index))
            {
                continue;
            }

            // The recent list holds at most OffsetIndexAvoidRecentCount entries, with the oldest
            // dropped first.
            if (_recentOffsetIndex.Count >= OffsetIndexAvoidRecentCount)
            {
                _recentOffsetIndex.RemoveAt(0);
            }

            _recentOffsetIndex.Add(index);
            break;
        }

        return _offsetXs[index];
    }

    /// <summary>
    /// 从池中取出可用的 EmojiItem, 池空则新建一个挂到 _contentEmojiGrid; OnMoveCompleted 触发时回收复用.
    /// </summary>
    private EmojiItem RentEmojiItem()
    {
        if (_emojiItemPool.Count > 0)
        {
            return _emojiItemPool.Pop();
        }

        // A new item attaches itself to the grid. The completion handler is subscribed only here,
        // so a pooled item keeps its single subscription when rented again.
        EmojiItem emojiItem = new(_contentEmojiGrid);
        emojiItem.OnMoveCompleted += OnEmojiItemMoveCompleted;
        return emojiItem;
    }

    private void OnEmojiItemMoveCompleted(object? sender, EventArgs e)
    {
        if (sender is EmojiItem emojiItem)
        {
            // The item is reset before being returned to the pool, so the next Apply starts from a
            // clean state.
            emojiItem.Reset();
            _emojiItemPool.Push(emojiItem);
        }
    }
}
