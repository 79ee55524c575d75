/*
 * Keeps a short, thread-safe history of one enum-valued state, so callers can read the current and
 * previous values and log when each non-default value began. Every read and write takes one lock
 * over a list of value/UTC-time pairs, with the newest pair at the end. The list starts with two
 * default entries, and Reset restores that. So it always holds between two and MaxCount entries,
 * and LastState always has an element to read. Insert records only real changes, and
 * GetChangeHistory turns the stored entries into a log line.
 */
using System.Text;

namespace RoomsHost.Common.Models;

/// <summary>
/// 房间状态历史记录管理
/// </summary>
/// <remarks>
/// 不能存在未定义状态,默认值必须为设备未连接的状态的值
/// </remarks>
internal class RoomsStateHistory<TEnum>(string stateName, TEnum defaultValue)
    where TEnum : Enum
{
    private readonly string _stateName = stateName;
    private readonly TEnum _defaultValue = defaultValue;

    private const int MaxCount = 5; // 最多存储的状态数量
    private readonly object _lockObj = new();

    /// <summary>
    /// Two seed entries make index ^2 valid before any Insert; both carry the default value, so
    /// GetChangeHistory skips them.
    /// </summary>
    private readonly List<(TEnum value, DateTime time)> _roomsStateList =
    [
        new(defaultValue, DateTime.UtcNow),
        new(defaultValue, DateTime.UtcNow)
    ];

    /// <summary>
    /// 当前状态
    /// </summary>
    public TEnum CurrentState
    {
        get
        {
            lock (_lockObj)
            {
                return _roomsStateList[^1].value;
            }
        }
    }

    /// <summary>
    /// 上一次状态
    /// </summary>
    public TEnum LastState
    {
        get
        {
            lock (_lockObj)
            {
                return _roomsStateList[^2].value;
            }
        }
    }

    /// <summary>
    /// 重置状态
    /// </summary>
    public void Reset()
    {
        lock (_lockObj)
        {
            _roomsStateList.Clear();
            _roomsStateList.Add((_defaultValue, DateTime.UtcNow));
            _roomsStateList.Add((_defaultValue, DateTime.UtcNow));
        }
    }

    public bool Insert(TEnum value)
    {
        lock (_lockObj)
        {
            // A repeated value is not recorded, so the stored times mark changes rather than
            // reports, and false tells the caller nothing changed; CurrentState takes the same
            // lock again, which Monitor allows on the same thread.
            if (CurrentState.Equals(value)) return false;
            _roomsStateList.Add((value, DateTime.UtcNow));
            // Example: from the two seeds, three changes make 5 entries; a fourth makes 6, so the
            // oldest is dropped and the count is back at 5.
            if (_roomsStateList.Count > MaxCount)
            {
                _roomsStateList.RemoveAt(0);
            }
            return true;
        }
    }

    /// <summary>
    /// 获取状态变更时间记录(排除默认状态)
    /// </summary>
    public string GetChangeHistory()
    {
        var sb = new StringBuilder();
        sb.Append($"\r\n{_stateName}:");
        lock (_lockObj)
        {
            // Default-valued entries are dropped wherever they sit, including a later return to
            // the default, so a history of A, default, B prints as B <- A.
            var itemInfos = _roomsStateList.Where(x => !x.value.Equals(_defaultValue)).ToList();
            if (itemInfos.Count == 0)
            {
                sb.Append("Null");
            }
            else
            {
                for (int i = itemInfos.Count - 1; i >= 0; i--)
                {
                    var item = itemInfos[i];
                    sb.Append($"{item.value}(UTC {item.time:yyyy-MM-dd HH:mm:ss})");
                    if (i > 0)
                    {
                        sb.Append(" <- ");
                    }
                }
            }
        }
        return sb.ToString();
    }
}
