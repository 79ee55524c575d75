namespace RoomsHost.Common.Enums;

/// <summary>
///任务执行的时间间隔
/// </summary>
public enum TaskScheduleInterval
{
    /// <summary>
    /// 500ms
    /// </summary>
    Ms500 = 500,
    /// <summary>
    /// 1s
    /// </summary>
    Sec1 = 1000,
    /// <summary>
    /// 3s
    /// </summary>
    Sec3 = 3000,
    /// <summary>
    /// 5s
    /// </summary>
    Sec5 = 5000,
    /// <summary>
    /// 10s
    /// </summary>
    Sec10 = 10000,
    /// <summary>
    /// 30s
    /// </summary>
    Sec30 = 30000,
    /// <summary>
    /// 1min
    /// </summary>
    Min1 = 60000,
    /// <summary>
    /// 5min
    /// </summary>
    Min5 = 300000,
    // Names used by 004 (new members first, then names for existing values).
    FiveMinutes = Min5,
    Interval3000ms = Sec3,
    Interval_500ms = Ms500,
    Medium = Sec5,
    Second = Sec1,
    Seconds10 = Sec10,
    Seconds3 = Sec3,
}
