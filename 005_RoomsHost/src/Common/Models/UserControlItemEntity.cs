/*
 * Base class for items kept in a UserControlPoolEntity. It tracks whether an item is free, which
 * configuration it was applied with, and its owner and lifecycle, while subclasses do the real
 * work in OnInit, OnApply, OnFree and OnClean. Each public method creates a child LogTransInfo
 * from the caller's, logs start and end, and calls the matching hook. Apply and Free flip
 * Available, which the pool checks when it picks or removes items.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Common.Interfaces;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Common.Models;

public abstract class UserControlItemEntity<TInitOwner, TApplyConfig> : RoomsBaseClass
    where TInitOwner : class, IRoomsBase
    where TApplyConfig : class
{
    public int IndexId { get; init; }

    public bool Available { get; private set; } = true;

    public TApplyConfig? ApplyConfig { get; private set; }

    public TInitOwner? InitOwner { get; init; }

    public ControlLifeCycle LifeCycle { get; init; } = ControlLifeCycle.Persistent;

    /// <summary>
    /// Protected and parameterless so subclasses can meet the pool's new() constraint; the pool
    /// then sets IndexId, InitOwner and LifeCycle through an object initializer.
    /// </summary>
    protected UserControlItemEntity()
    {
    }

    public void Init(LogTransInfo? logTransInfo)
    {
        LogTransInfo currentTransInfo = new(logTransInfo);
        LogInfo("Start", logTransInfo: currentTransInfo);
        OnInit(currentTransInfo);
        LogInfo("End", logTransInfo: currentTransInfo);
    }

    /// <summary>
    /// 初始化 - SubClass必须实现
    /// </summary>
    /// <param name="transToken"></param>
    protected abstract void OnInit(LogTransInfo transToken);

    public void Apply(LogTransInfo logTransInfo, TApplyConfig applyConfig)
    {
        LogTransInfo currentTransInfo = new(logTransInfo);
        LogInfo($"Start,applyConfig={applyConfig}", logTransInfo: currentTransInfo);

        // ApplyConfig is stored before OnApply so the hook can read it; Available turns false only
        // after OnApply returns, so if OnApply throws, the item still counts as free.
        ApplyConfig = applyConfig;
        OnApply(currentTransInfo);
        Available = false;

        LogInfo("End", logTransInfo: currentTransInfo);
    }

    /// <summary>
    /// 申请 - SubClass必须实现
    /// </summary>
    /// <param name="transToken"></param>
    protected abstract void OnApply(LogTransInfo transToken);

    public void Free(LogTransInfo logTransInfo)
    {
        LogTransInfo currentTransInfo = new(logTransInfo);
        LogInfo("Start", logTransInfo: currentTransInfo);

        OnFree(currentTransInfo);
        // ApplyConfig is not cleared; it keeps the last configuration until the next Apply.
        Available = true;

        LogInfo("End", logTransInfo: currentTransInfo);
    }

    /// <summary>
    /// 释放 - SubClass必须实现
    /// </summary>
    /// <param name="transToken"></param>
    protected abstract void OnFree(LogTransInfo transToken);

    public void Clean(LogTransInfo logTransInfo)
    {
        LogTransInfo currentTransInfo = new(logTransInfo);
        LogInfo("Start", logTransInfo: currentTransInfo);

        OnClean(currentTransInfo);

        LogInfo("End", logTransInfo: currentTransInfo);
    }

    /// <summary>
    /// 释放子类中的资源 - SubClass必须实现
    /// </summary>
    /// <param name="transToken"></param>
    protected abstract void OnClean(LogTransInfo transToken);
}
