/*
 * Declares the active-content view model. It takes video cell bounds through
 * IVideoCellBoundsHandler and raises nullable events when sharing minimization or the active
 * viewport changes.
 */
using RoomsHost.Common.Models;
using System;

namespace RoomsHost.Common.Interfaces;

public interface IActiveContentViewModel : IVideoCellBoundsHandler
{
    /// <summary>
    /// 当屏幕共享最小化时触发
    /// </summary>
    event EventHandler<TransEntity<bool>>? OnScreenSharingSharingMinimizeChanged;

    /// <summary>
    /// 当活动的ViewPort改变时触发
    /// 通过CurrentActiveViewPortType的值进行判断
    /// </summary>
    event EventHandler<ActiveViewPortTransEntity>? OnActiveViewPortChanged;
}
