/*
 * Supplies the home screen's date and time strings, formatted from UTC through I18NManager, and
 * refreshes them with property-change notifications. OnInit registers a once-per-second action on
 * the main dispatcher along with culture and time-format listeners, and OnClean removes all three.
 * The per-second tick reformats only when the minute changes, while a culture or format change
 * forces an immediate refresh.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Common.Managers;
using RoomsHost.Common.Services;
using RoomsHost.I18N;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels;
using System;

namespace RoomsHost.Utils.Manager;

public class HomeTimeDisplayManager : ViewModelBase
{
    /// <summary>
    /// UTC moment of the last refresh; null until the first tick or forced update.
    /// </summary>
    private DateTime? _lastTime;

    public string Time { get; private set; }

    public string Date { get; private set; }


    protected override void OnInit(LogTransInfo logTransInfo)
    {
        base.OnInit(logTransInfo);

        CommonServiceCenter.TaskScheduleService.AddAction(logTransInfo,
            RoomsDispatcherManager.MainDispatcher,
             HomeDateTimeUpdate,
            TaskScheduleInterval.Second);

        I18NManager.Culture.CultureChanged += I18NManager_CultureChanged;
        I18NManager.TimeFormat.TimeFormatChanged += TimeFormat_TimeFormatChanged;

    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        I18NManager.Culture.CultureChanged -= I18NManager_CultureChanged;
        I18NManager.TimeFormat.TimeFormatChanged -= TimeFormat_TimeFormatChanged;

        CommonServiceCenter.TaskScheduleService.RemoveAction(logTransInfo, HomeDateTimeUpdate);
        base.OnClean(logTransInfo);
    }

    private void I18NManager_CultureChanged(object sender, System.Globalization.CultureInfo e)
    {
        LogTransInfo logTransInfo = new LogTransInfo();
        LogInfo($"Start", logTransInfo);

        UpdateDateTime(logTransInfo);

        LogInfo($"End", logTransInfo);
    }

    private void TimeFormat_TimeFormatChanged(object sender, EventArgs e)
    {
        LogTransInfo logTransInfo = new LogTransInfo();
        LogInfo($"Start", logTransInfo);

        UpdateDateTime(logTransInfo);

        LogInfo($"End", logTransInfo);
    }

    /// <summary>
    /// Skips the refresh while UtcNow's minute equals that of the last refresh. After an update at
    /// 10:15:40, the ticks from 10:15:41 to 10:15:59 return early and the one at 10:16:00
    /// refreshes.
    /// </summary>
    private void HomeDateTimeUpdate(LogTransInfo logTransInfo)
    {
        if (_lastTime.HasValue)
        {
            if (_lastTime.Value.Minute == DateTime.UtcNow.Minute)
            {
                return;
            }
        }

        UpdateDateTime(logTransInfo);
    }

    public void UpdateDateTime(LogTransInfo logTransInfo)
    {
        // Date and Time are both formatted from this one stored value, so they describe the same
        // instant, and the next tick compares against it.
        _lastTime = DateTime.UtcNow;
        this.Date = I18NManager.TimeFormat.GetUTCDateFormat(_lastTime.Value, false);
        OnPropertyChanged(nameof(Date));

        this.Time = I18NManager.TimeFormat.GetUTCTimeFormat(_lastTime.Value);
        OnPropertyChanged(nameof(Time));

        LogInfo($"Date" + this.Date + "---Time" + this.Time, logTransInfo);
    }
}
