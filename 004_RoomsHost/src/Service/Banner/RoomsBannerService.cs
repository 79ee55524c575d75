/*
 * Keeps a cache of banner events from the SDK controller, native callers and mock calls, and
 * publishes up to 10 visible ones, lowest DisplayPriority first, through DisplayBannerEvents.
 * OnInit registers TimeoutHandle as a one-second scheduled action on the main dispatcher and
 * subscribes to controller, room-state and culture events; OnClean removes each of these. Incoming
 * events pass through HandeleRoomsUiEvent: banners update both the interceptor and the cache,
 * while alerts reach only the interceptor. State and culture changes just set _reloadBannersToken,
 * and the next TimeoutHandle tick reloads the interceptor logic and refreshes. The cache is read
 * and changed under _lockObj.
 */
using System.Globalization;
using DranoNex;
using DranoNex.ViewModels;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Managers;
using RoomsHost.Common.Models;
using RoomsHost.Common.Services;
using RoomsHost.Common.UIControllers;
using RoomsHost.I18N;
using RoomsHost.Service.Base;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Service.Banner;

public class RoomsBannerService : ServiceBase<UIBannerViewModel>
{
    /// <summary>
    /// Applied by Take in RefreshBanners. Extra visible entries stay cached but are not shown.
    /// </summary>
    public const int MAX_DISPLAY_BANNERS_COUNT = 10;

    private readonly BannerInterceptor _bannerInterceptor = new();
    /// <summary>
    /// Newest entry first. Entries leave only by name removal in DoBannerEventsUpdate or by timeout
    /// in TimeoutHandle.
    /// </summary>
    private readonly List<BannerEntity> _bannerEventsCache = [];

    private IEnumerable<BannerEntity> _displayBannerEvents = Enumerable.Empty<BannerEntity>();

    private readonly object _lockObj = new();

    /// <summary>
    /// Non-null means a reload is pending. Several changes within one tick collapse into a single
    /// reload that carries the last token set.
    /// </summary>
    private LogTransInfo? _reloadBannersToken = null;

    public IEnumerable<BannerEntity> DisplayBannerEvents
    {
        get => _displayBannerEvents;
        // Each assignment raises OnPropertyChanged. RefreshBanners always assigns a fresh list and
        // never changes a list it has already published.
        private set
        {
            _displayBannerEvents = value;
            OnPropertyChanged();
        }
    }

    protected override void OnInit(LogTransInfo logTransInfo)
    {
        // This tick is the only place that drops timed-out banners and consumes pending reloads.
        CommonServiceCenter.TaskScheduleService.AddAction(logTransInfo,
            RoomsDispatcherManager.MainDispatcher,
            TimeoutHandle, TaskScheduleInterval.Sec1);

        // Each subscription here must have a matching removal in OnClean, or the handlers stay
        // attached after cleanup.
        Controller.OnCustomUiEvent += OnCustomUiEvent;
        Controller.OnRoomsUiEvent += OnRoomsUiEvent;
        CommonServiceCenter.RoomsStateService.RoomsBusinessModeChanged += RoomsBusinessModeChanged;
        CommonServiceCenter.RoomsStateService.RoomsInteractiveModelChanged += RoomsInteractiveModelChanged;
        CommonServiceCenter.RoomsStateService.RoomsMainViewChanged += RoomsMainViewChanged;
        CommonServiceCenter.RoomsStateService.RoomsSubViewChanged += RoomsSubViewChanged;
        
        I18NManager.Culture.CultureChanged += I18NCultureChanged;
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        CommonServiceCenter.TaskScheduleService.RemoveAction(logTransInfo,
            TimeoutHandle);
        
        Controller.OnCustomUiEvent -= OnCustomUiEvent;
        Controller.OnRoomsUiEvent -= OnRoomsUiEvent;
        CommonServiceCenter.RoomsStateService.RoomsBusinessModeChanged -= RoomsBusinessModeChanged;
        CommonServiceCenter.RoomsStateService.RoomsInteractiveModelChanged -= RoomsInteractiveModelChanged;
        CommonServiceCenter.RoomsStateService.RoomsMainViewChanged -= RoomsMainViewChanged;
        CommonServiceCenter.RoomsStateService.RoomsSubViewChanged -= RoomsSubViewChanged;
        
        I18NManager.Culture.CultureChanged -= I18NCultureChanged;
    }

    /// <summary>
    /// 处理一些状态变更，通知重新刷新
    /// </summary>
    private void OnRoomsUiEvent(RoomsUiEvent roomsEvent, bool isHidden)
    {
        LogTransInfo logTransInfo = new();
        LogInfo("Start", logTransInfo);
        // Controller events are tagged Sdk. TimeoutHandle never expires Sdk banners; only a hidden
        // event with the same name removes them.
        HandeleRoomsUiEvent(logTransInfo, BannerSenderType.Sdk, roomsEvent, isHidden);
        LogInfo("End", logTransInfo);
    }

    private void OnCustomUiEvent(CustomEventName uiEvent, bool isHidden)
    {
        // Custom UI events are only logged and never change banner state.
        LogInfo($"uiEvent={uiEvent},isHidden={isHidden}");
    }


    private void I18NCultureChanged(object? sender, CultureInfo e)
    {
        LogTransInfo transInfo = new LogTransInfo();
        LogInfo($"Start,CultureInfo={e}", transInfo);
        // No refresh happens here. The reload waits for the next TimeoutHandle tick, at most about
        // one interval later.
        _reloadBannersToken = transInfo;
        LogInfo($"End,CultureInfo={e}", transInfo);
    }

    private void RoomsSubViewChanged(object? sender, TransEntity<RoomsSubView> e)
    {
        LogTransInfo transInfo = new LogTransInfo(e.LogTransInfo);
        LogInfo($"Start,RoomsSubView={e.Data}", transInfo);

        _reloadBannersToken = transInfo;
        LogInfo("End", transInfo);
    }

    private void RoomsMainViewChanged(object? sender, TransEntity<RoomsMainView> e)
    {
        LogTransInfo transInfo = new LogTransInfo(e.LogTransInfo);
        LogInfo($"Start,RoomsMainView={e.Data}", transInfo);
        _reloadBannersToken = transInfo;
        
        LogInfo("End", transInfo);
    }

    private void RoomsInteractiveModelChanged(object? sender, TransEntity<RoomsInteractiveMode> e)
    {
        LogTransInfo transInfo = new LogTransInfo(e.LogTransInfo);
        LogInfo($"Start,RoomsInteractiveModel={e.Data}",transInfo);
        _reloadBannersToken = transInfo;
        LogInfo("End",transInfo);
    }

    private void RoomsBusinessModeChanged(object? sender, TransEntity<RoomsBusinessMode> e)
    {
        LogTransInfo transInfo = new LogTransInfo(e.LogTransInfo);
        LogInfo($"Start,RoomsBusinessMode={e.Data}",transInfo);
        _reloadBannersToken = transInfo;
        LogInfo("End",transInfo);
    }

    private void HandeleRoomsUiEvent(LogTransInfo logTransInfo, BannerSenderType bannerSender, RoomsUiEvent? roomsEvent,
        bool isHidden)
    {
        // Events with a null or blank name are rejected before any entity exists, because removal
        // works by matching names.
        if (roomsEvent == null || roomsEvent.name.IsNullOrEmptyOrWhiteSpace())
        {
            LogInfo("Error,RoomEvent is null or roomsEvent.name is null",logTransInfo);
            return;
        }

        LogTransInfo transInfo=new LogTransInfo(logTransInfo);

        var paramStr = "";
        // Each value goes through SensitiveDesensitization before logging. With the empty
        // separator the pairs run together, for example "[Key:a-Value:…][Key:b-Value:…]".
        var parameters = roomsEvent.parameters?.Select(x => $"[Key:{x.Key}-Value:{x.Value.SensitiveDesensitization()}]");
        if (parameters == null) parameters = Array.Empty<string>();
        string nrParameters = string.Join(paramStr, parameters);
        LogInfo($"Start,bannerSender={bannerSender}," +
                $"Name={roomsEvent.name},IsHidden={isHidden},durationMs={roomsEvent.durationMs}," +
                $"Type={roomsEvent.type},Level={roomsEvent.level}," +
                $"Priority={roomsEvent.displayPriority},Param:{nrParameters}",transInfo);

        BannerEntity bannerEntity = new(bannerSender, roomsEvent, isHidden);
        // Types other than Banner and Alert are only logged and change no state.
        switch (bannerEntity.Type)
        {
            case UiEventType.Banner:
                DoBannerEventsUpdate(transInfo, bannerEntity);
                break;
            case UiEventType.Alert:
                DoAlertEventsUpdate(transInfo, bannerEntity);
                break;
            default:
                LogInfo($"Not Support,Type={bannerEntity.Type},Name={bannerEntity.Name}");
                break;
        }

        LogInfo("End",transInfo);
    }

    /// <summary>
    /// 逻辑
    ///   1.如果,bannerEevent被隐藏
    ///   1.2.有就移除，没有不处理
    ///   2.如果没有隐藏
    ///   2.1.插入到列表最前面
    /// </summary>
    private void DoBannerEventsUpdate(LogTransInfo logTransInfo, BannerEntity bannerEntity)
    {
        LogTransInfo transInfo = new LogTransInfo(logTransInfo);
        LogInfo($"Start,BannerEntity={bannerEntity}", transInfo);
        // The interceptor sees every banner event, hidden or not, before the cache changes.
        _bannerInterceptor.HandleBannerEventsUpdate(transInfo, bannerEntity);

        lock (_lockObj)
        {
            if (bannerEntity.IsHiddenBySource)
            {
                /*的基本不会走这个逻辑,隐藏的这个通常是上位机给我们的*/
                var count = _bannerEventsCache.RemoveAll(evt => evt.Name.Equals(bannerEntity.Name));
                if (count == 0)
                {
                    // When nothing matched, this returns inside the lock, skipping the refresh and
                    // the End log, and the display stays as it was.
                    return;
                }
            }
            else
            {
                // No duplicate check is made, so posting the same name twice keeps two entries.
                // Because OrderBy is stable, the newer one comes first among equal priorities.
                _bannerEventsCache.Insert(0, bannerEntity);
            }
        }

        RefreshBanners(transInfo);
        LogInfo("End", transInfo);
    }

    /// <summary>
    /// 1.va内部保存数据list的副本
    /// 2.proxy用一个定时器，轮询移除超时的
    /// 3.回调通知更新
    /// </summary>
    private void TimeoutHandle(LogTransInfo logTransInfo)
    {
        /*为什么要把这个逻辑放在这？
         1.作为公共api，保持单一可控的入口
         2.是中控逻辑，不跟业务耦合
         3.尽量减少需要Register的对象，这个提供 api 有点类似被动方式，一些细节逻辑处理
        */
        string removeReasonMsg = string.Empty;
        lock (_lockObj)
        {
            // Drops entries whose DurationMs has passed since EventRevicedUtcTime, as judged by
            // CheckUtcTimeoutByMilliseconds, except Sdk ones.
            int removeCount = _bannerEventsCache.RemoveAll(evt =>
                DateTimeUtil.CheckUtcTimeoutByMilliseconds(evt.EventRevicedUtcTime, evt.DurationMs)
                && evt.BannerSender != BannerSenderType.Sdk);
            if (removeCount > 0)
            {
                removeReasonMsg += $",Remove timeout banner(Count={removeCount})";
            }

            // The token is consumed once and cleared, so UpdateLogic runs at most once per tick.
            if (_reloadBannersToken != null)
            {
                _bannerInterceptor.UpdateLogic(_reloadBannersToken.Value);
                removeReasonMsg += $",Reload By Event({_reloadBannersToken})";
                _reloadBannersToken = null;
            }
        }

        // Idle ticks, with nothing removed and no reload pending, publish nothing.
        if (!string.IsNullOrEmpty(removeReasonMsg))
        {
            LogTransInfo transInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start" + removeReasonMsg, transInfo);
            RefreshBanners(transInfo);
            LogInfo("End", transInfo);
        }
    }

    private void DoAlertEventsUpdate(LogTransInfo logTransInfo, BannerEntity bannerEntity)
    {
        LogInfo($"Start,BannerEntity={bannerEntity}", logTransInfo);
        // Alerts bypass the cache and the display list, so no refresh follows.
        _bannerInterceptor.HandleAlertEventsUpdate(logTransInfo, bannerEntity);
        LogInfo("End", logTransInfo);
    }

    /// <summary>
    /// 1.RCV每次有事件收到，会循环次数很快。浪费效率
    /// 2.当前展示的banner，不会去竞争banner时间，优先级等
    /// 3.等待banner消失的时候，会走业务逻辑刷新竞争
    /// </summary>
    public void SetBannerTime(int second,
        [System.Runtime.CompilerServices.CallerMemberName]
        string callerMemberName = "Unknow",
        [System.Runtime.CompilerServices.CallerFilePath]
        string callerFilePath = "Unknow")
    {
        // The compiler fills in the caller attributes at each call site, so the log names the
        // member that set the time.
        string callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
        LogInfo($"BannerTime={second}s,caller={callerMethodName}");
        // The value is forwarded unchanged; no range check is done here.
        Controller.setBannerTime(second);
    }

    public void RefreshBanners(LogTransInfo logTransInfo)
    {
        LogTransInfo transInfo = new(logTransInfo);
        LogInfo("Start", transInfo);

        List<BannerEntity> showEvents = null;
        lock (_lockObj)
        {
            //刷新拦截器的虚拟数据
            _bannerInterceptor.RefreshCacheBanners(transInfo, _bannerEventsCache);
            // Example: with 12 visible entries, the 10 with the lowest DisplayPriority are kept,
            // ties newest first.
            showEvents = _bannerEventsCache?
                .Where(evt => evt.IsVisibleByCalculated)
                .OrderBy(evt => evt.DisplayPriority)
                .Take(MAX_DISPLAY_BANNERS_COUNT)
                .ToList() ?? [];
        }
        // Built from the copied list outside the lock, so logging does not hold _lockObj.
        var log = string.Join("", showEvents.Select(x => x.Name + "|"));
        // 替换掉线程不安全的List
        DisplayBannerEvents = showEvents;
        LogInfo("End,DisplayBannerEvents=" + log, transInfo);
    }

    /// <summary>
    /// ec对应的RCV的借口，banner的借口，默认显示10秒，但是上传的event有带时长
    /// </summary>
    public void PostEvent(LogTransInfo logTransInfo, RoomsUiEvent uiEvent, bool isHidden)
    {
        LogTransInfo transInfo = new (logTransInfo);
        LogInfo("Start", transInfo);
        // Native banners are tagged so that TimeoutHandle expires them once their duration has
        // passed.
        HandeleRoomsUiEvent(transInfo, BannerSenderType.Native, uiEvent, isHidden);
        LogInfo("End", transInfo);
    }

    public void MockPostEvent(RoomsUiEvent? uiEvent)
    {
        LogTransInfo transInfo = new();
        LogInfo("Start",transInfo);
        // Mock events are never hidden, so they only add entries, and the timeout can remove them
        // because they are not Sdk.
        HandeleRoomsUiEvent(transInfo,BannerSenderType.Mock, uiEvent, false);
        LogInfo("End",transInfo);
    }
}
