/*
 * Ties a locator to one pooled render item and keeps that item matched to the current view model.
 * The first data context applies a render item through ApplyRenderControl. Later data contexts
 * update that same item in place. Release hands the item back to the video layer's render pool and
 * clears it, so the next data context applies a fresh one. ReCalcBounds widens the host bounds to
 * the helper's ratio rectangle only when pinned captions are shown and the subclass supports them.
 */
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Managers;
using RoomsHost.Common.Models;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.Pool;

namespace RoomsHost.Utils.Render.RenderElements;

public abstract class BaseVideoRenderSingleLocator : VideoRenderLocator
{
    /// <summary>
    /// Set by each subclass; when false, ReCalcBounds never changes the bounds, even with pinned
    /// captions on.
    /// </summary>
    protected abstract bool IsSupportCC { get; }

    protected RenderViewItem? RenderViewItem { get; private set; }

    protected override void Release(LogTransInfo logTransInfo)
    {
        var transToken = new LogTransInfo(logTransInfo);
        LogInfo("Start", transToken);

        if (RenderViewItem == null)
        {
            LogInfo("RenderViewItem is null", transToken);
        }
        else
        {
            // The reference is cleared even when VideoViewLayer is null, so a later
            // OnDataContextChanged goes down the apply path again.
            VideoViewLayer?.RenderPool.Free(transToken, RenderViewItem);
            RenderViewItem = null;
        }

        LogInfo("End", transToken);
    }

    protected override bool OnDataContextChanged(LogTransInfo logTransInfo, IViewModelInteroper viewModelInteroper)
    {
        var transToken = new LogTransInfo(logTransInfo);

        if (viewModelInteroper == null)
        {
            LogInfo("Return,viewModelInteroper is null", transToken);
            return false;
        }

        // A null item means this is the first data context since construction or the last Release,
        // so an item must be taken from the pool rather than updated.
        var needApply = RenderViewItem == null;
        LogInfo($"Start,needApply={needApply}," +
                $"KeyWord={viewModelInteroper.KeyWord}, " +
                $"DisplayName4Log={viewModelInteroper.DisplayName4Log}," +
                $"ModelId={viewModelInteroper.ModelId}", transToken);
        ViewName = viewModelInteroper.ViewName;

        if (needApply)
        {
            RenderViewItem = ApplyRenderControl(transToken, viewModelInteroper, IsAlwaysTop);
            LogInfo(
                $"Apply Success,DisplayName4Log={viewModelInteroper.DisplayName4Log},RenderControl={RenderViewItem.RenderControl.KeyWord},ParticipantView={RenderViewItem.ViewPortView.GetHashCode()}", transToken);
            base.OnDataContextChanged(transToken, viewModelInteroper);
            LogInfo("End", transToken);
            // Returns false on the apply path and true on the update path, so callers can tell a
            // fresh item from an updated one.
            return false;
        }

        // Not null here: needApply was false, so the item already existed.
        RenderViewItem.UpdateViewModel(transToken, viewModelInteroper);

        LogInfo("Update Success,DisplayName4Log=" + viewModelInteroper.DisplayName4Log, transToken);
        base.OnDataContextChanged(transToken, viewModelInteroper);
        LogInfo("End", transToken);

        return true;
    }

    protected void HideRenderControl(LogTransInfo logTransInfo)
    {
        // Deferred until after the main dispatcher renders; the null-conditional covers an item
        // released before the callback runs.
        RoomsDispatcherManager.MainDispatcher.DispatchAfterRendering(() => { RenderViewItem?.RenderControl.Hide(logTransInfo, false); });
    }

    protected override WinformsBounds ReCalcBounds(LogTransInfo logTransInfo, WinformsBounds bounds)
    {
        if (!RoomsApplication.Instance.ShowPinnedCc)
        {
            return bounds;
        }

        if (!IsSupportCC)
        {
            return bounds;
        }

        // when view port is not 16:9, change to 16:9 to display CC properly
        var oldBounds = bounds;
        // Bounds that already have the helper's ratio pass through unchanged; the log below is
        // still written in that case.
        if (!RatioRectHelper.IsRatioRect(bounds.Size))
        {
            bounds = RatioRectHelper.GetRatioRect(bounds);
        }

        LogInfo(
            $"[LocatorSize] old bounds:{oldBounds}, new bounds:{bounds} recalcute display bounds when enable Closed Caption. ",
            logTransInfo);

        return bounds;
    }
}
