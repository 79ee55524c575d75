/*
 * Manages a reusable pool of UserControlItemEntity items for one owner: a fixed set of persistent
 * items created once, plus temporary items made on demand when every item is busy. Each public
 * method takes the same lock, and the private helpers run only inside it, so one thread at a time
 * changes the item list and counters. Callers Init the pool, then pair ApplyItem with FreeItem.
 * FreeTemporaryItems trims free temporary items, while persistent ones stay until Clean disposes
 * of everything. Items are chosen by Available and LifeCycle, and each new item gets the next
 * IndexId.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Common.Interfaces;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Common.Models;

public abstract class UserControlPoolEntity<TInitOwner, TApplyConfig, TUserControlItem>(
    TInitOwner initOwner,
    int maxPersistentCount)
    : RoomsBaseClass
    where TInitOwner : class, IRoomsBase
    where TApplyConfig : class
    where TUserControlItem : UserControlItemEntity<TInitOwner, TApplyConfig>, new()
{
    /// <summary>
    /// 最大持久化数量
    /// </summary>
    public int MaxPersistentCount { get; } = maxPersistentCount;

    #region 锁控制初始化与申请操作

    private readonly List<TUserControlItem> _allItems = [];

    private readonly object _lock = new();

    /// <summary>
    /// Passed to every item as InitOwner.
    /// </summary>
    public readonly TInitOwner OwnerLayer = initOwner;

    /// <summary>
    /// Clean does not reset this flag, so Init after Clean returns without creating persistent
    /// items.
    /// </summary>
    private bool _isInitialized;

    /// <summary>
    /// Only increases; removed temporary items never give their IndexId back, so ids stay unique
    /// for the life of the pool.
    /// </summary>
    private int _itemIndex;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="logTransInfo"></param>
    public void Init(LogTransInfo? logTransInfo)
    {
        lock (_lock)
        {
            LogTransInfo currentTransInfo = new(logTransInfo);

            // A second Init does nothing, so repeated calls cannot add extra persistent items.
            if (_isInitialized)
                return;

            LogInfo("Start,OwnerLayer=" + OwnerLayer.KeyWord, logTransInfo: currentTransInfo);
            // With MaxPersistentCount 0, no items are made here, and every ApplyItem creates a
            // temporary item.
            for (int i = 0; i < MaxPersistentCount; i++)
            {
                AddNewItem(currentTransInfo, ControlLifeCycle.Persistent);
            }
            _isInitialized = true;

            LogInfo($"End,Persistent Count={_allItems.Count}", logTransInfo: currentTransInfo);
        }
    }

    /// <summary>
    /// 清理
    /// </summary>
    /// <param name="logTransInfo"></param>
    public void Clean(LogTransInfo? logTransInfo)
    {
        lock (_lock)
        {
            LogTransInfo currentTransInfo = new(logTransInfo);

            LogInfo("Start," + GetAllItemsStatus(), logTransInfo: currentTransInfo);
            foreach (var item in _allItems)
            {
                item.Clean(currentTransInfo);
            }
            // Items are cleaned whether or not they are in use, then dropped from the list.
            _allItems.Clear();
            LogInfo("End,All items disposed", logTransInfo: currentTransInfo);
        }
    }

    #endregion 锁控制初始化与申请操作

    #region 向池中添加和移除对象

    private TUserControlItem AddNewItem(LogTransInfo? logTransInfo, ControlLifeCycle lifeCycle)
    {
        LogTransInfo currentTransInfo = new(logTransInfo);
        LogInfo($"Start,LifeCycle={lifeCycle}", logTransInfo: currentTransInfo);
        // The item's Init runs before it is added to the list, so if Init throws, the item is not
        // pooled and _itemIndex does not advance.
        var newItem = new TUserControlItem
        {
            IndexId = _itemIndex,
            LifeCycle = lifeCycle,
            InitOwner = OwnerLayer
        };
        newItem.Init(currentTransInfo);
        _allItems.Add(newItem);
        _itemIndex++;
        LogInfo("End,new item=" + newItem.KeyWord, logTransInfo: currentTransInfo);
        return newItem;
    }

    private bool RemoveItem(LogTransInfo logTransInfo, TUserControlItem item)
    {
        LogTransInfo currentTransInfo = new(logTransInfo);
        LogInfo("Start,item=" + item.KeyWord, logTransInfo: currentTransInfo);
        // Items still applied are refused, so a temporary item leaves the pool only after
        // FreeItem.
        if (!item.Available)
        {
            LogWarn("Error, item is in use,item=" + item.KeyWord, logTransInfo: currentTransInfo);
            return false;
        }

        // Clean runs before the item is taken out of the list.
        item.Clean(currentTransInfo);

        if (_allItems.Remove(item))
        {
            LogInfo("End,removed item,item=" + item.KeyWord, logTransInfo: currentTransInfo);
            return true;
        }

        LogError("Error,fail to remove item from list,item=" + item.KeyWord, logTransInfo: currentTransInfo);
        return false;
    }

    #endregion 向池中添加和移除对象

    #region 获取可用的池元素

    private TUserControlItem? GetAvailableItem(ControlLifeCycle controlLifeCycle)
    {
        // Returns the first match in list order, so lower-index items are reused first.
        return _allItems.FirstOrDefault(s => s.Available && s.LifeCycle == controlLifeCycle);
    }

    #endregion 获取可用的池元素

    #region 申请和释放元素，线程安全实现

    public TUserControlItem ApplyItem(LogTransInfo? logTransInfo, TApplyConfig? applyConfig)
    {
        lock (_lock)
        {
            LogTransInfo currentTransInfo = new(logTransInfo);

            LogInfo("Start", logTransInfo: currentTransInfo);
            // Example with MaxPersistentCount 2: the first two calls take persistent items 0 and
            // 1; the third finds none free and creates temporary item 2; once item 0 is freed, the
            // next call takes 0 again before any temporary.
            var item = GetAvailableItem(ControlLifeCycle.Persistent) ?? GetAvailableItem(ControlLifeCycle.Temporary);
            if (item == null)
            {
                item = AddNewItem(currentTransInfo, ControlLifeCycle.Temporary);
                LogInfo("No available item found,created new temporary item,item=" + item.KeyWord, logTransInfo: currentTransInfo);
            }
            item.Apply(currentTransInfo, applyConfig);
            LogInfo("End,Applied item,item=" + item.KeyWord, logTransInfo: currentTransInfo);
            return item;
        }
    }

    public bool FreeItem(LogTransInfo? logTransInfo, TUserControlItem item)
    {
        lock (_lock)
        {
            LogTransInfo currentTransInfo = new(logTransInfo);

            // Freeing an already free item returns false, so OnFree does not run twice.
            if (item.Available)
            {
                LogWarn("item already available, item=" + item.KeyWord, logTransInfo: currentTransInfo);
                return false;
            }

            LogInfo("Start,item=" + item.KeyWord, logTransInfo: currentTransInfo);
            // The item stays in the list; temporary items are removed only by FreeTemporaryItems.
            item.Free(currentTransInfo);
            LogInfo("End,Freed item,item=" + item.KeyWord, logTransInfo: currentTransInfo);
            return true;
        }
    }

    /// <summary>
    /// 批量处理临时元素
    /// </summary>
    public void FreeTemporaryItems(LogTransInfo? logTransInfo)
    {
        lock (_lock)
        {
            LogTransInfo currentTransInfo = new(logTransInfo);

            LogInfo("Start," + GetAllItemsStatus(), logTransInfo: currentTransInfo);
            // Candidates are collected first because RemoveItem changes _allItems, which cannot be
            // modified while it is being enumerated.
            var itemsToRemove = new List<TUserControlItem>();

            // 收集所有可用的临时元素
            foreach (var item in _allItems)
            {
                if (item is { LifeCycle: ControlLifeCycle.Temporary } && item.Available)
                {
                    itemsToRemove.Add(item);
                }
            }

            int removedCount = 0;
            LogInfo($"Found {itemsToRemove.Count} temporary items to remove", logTransInfo: currentTransInfo);

            // 批量移除收集到的元素
            foreach (var item in itemsToRemove)
            {
                if (RemoveItem(currentTransInfo, item))
                {
                    removedCount++;
                }
            }
            LogInfo($"End,Removed {removedCount}/{itemsToRemove.Count} temporary items,{GetAllItemsStatus()}", logTransInfo: currentTransInfo);
        }
    }

    #endregion 申请和释放池子元素

    private string GetAllItemsStatus()
    {
        // Produces e.g. TotalCount=3,Persistent=0/2,Temporary=1/1, where each pair is free/total.
        int totalCount = _allItems.Count;
        int temporaryCount = _allItems.Count(s => s.LifeCycle == ControlLifeCycle.Temporary);
        int persistentCount = totalCount - temporaryCount;
        int availableTemporaryCount = _allItems.Count(s => s is { Available: true, LifeCycle: ControlLifeCycle.Temporary });
        int availablePersistentCount = _allItems.Count(s => s is { Available: true, LifeCycle: ControlLifeCycle.Persistent });
        string message = $"TotalCount={totalCount}," +
                         $"Persistent={availablePersistentCount}/{persistentCount}," +
                         $"Temporary={availableTemporaryCount}/{temporaryCount}";
        return message;
    }
}
