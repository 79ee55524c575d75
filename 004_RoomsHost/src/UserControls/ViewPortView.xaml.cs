/*
 * Hosts one render view tile inside a locator panel and shows one of two tile indicator variants
 * over it. Apply binds a view model, picks the indicator by the audio state feature flag, adds the
 * control to the locator's children and hides it through the locator. Free collapses both
 * indicators, detaches from the panel and resets ViewName, OwnerToken and DataContext to their
 * defaults. Each DataContext change refreshes ViewName, re-derives the V2 indicator's bottom inset
 * and moves the highlight subscription from the old participant to the new one. Layout values come
 * from resources, with logged fallbacks.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using RoomsHost.Utils.Render;
using RoomsHost.Utils.Render.Pool;
using RoomsHost.Utils.Logger;
using RoomsHost.UserControls.Base;
using RoomsHost.ViewModels.ViewPortViewModel;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.ViewModels;
using RoomsHost.Utils;
using RoomsHost.Common.Services;

namespace RoomsHost.UserControls
{
    public partial class ViewPortView: RoomsUserControlBase
    {
        /// <summary>
        /// IndexId and OwnerToken both feed KeyWord; -1 and "UnSet" mark an unassigned tile, and
        /// Free resets OwnerToken but leaves IndexId as it is.
        /// </summary>
        public int IndexId { get; set; } = -1;
        public string OwnerToken { get; set; } = "UnSet";
        public LocatorBase OwnerPanel { get; private set; }

        public ViewPortView()
        {
            InitializeComponent();
            // Uses base.KeyWord, not the override, so the automation id carries neither IndexId
            // nor OwnerToken.
            AutomationProperties.SetAutomationId(this, base.KeyWord);
            DataContextChanged += ViewPortViewDataContextChanged;
        }

        public override string KeyWord => $"{base.KeyWord},IndexId={IndexId},OwnerToken={OwnerToken}";

        public ViewType ViewName { get; private set; } = ViewType.Unknown;

        private void ViewPortViewDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext is IViewModelInteroper vmi)
            {
                ViewName = vmi.ViewName;
            }
            else
            {
                ViewName = ViewType.Unknown;
            }

            // Runs after ViewName is set because the inset depends on it; it does nothing until a
            // V2 indicator exists.
            UpdateTileIndicatorV2BottomInset();

            if (DataContext is IViewModelBase vm)
            {
                LogInfo($"vm:{vm.KeyWord}");
            }
            else
            {
                LogInfo($"DataContext is not ViewModelBase, vm:{DataContext?.GetHashCode()}");
            }

            // Unhooking the old participant stops a previous view model from changing this tile's
            // z-order after the DataContext has moved on.
            if (e.OldValue is IViewPortViewModelBase oldVm && oldVm.ViewPortParticipant != null)
            {
                oldVm.ViewPortParticipant.OnIsHighlightChanged -= OnIsHighlightChanged;
            }

            if (e.NewValue is IViewPortViewModelBase newVm && newVm.ViewPortParticipant != null)
            {
                newVm.ViewPortParticipant.OnIsHighlightChanged += OnIsHighlightChanged;
            }
        }

        /// <summary>
        /// A highlighted tile goes to z-index 1 so it draws above siblings left at 0.
        /// </summary>
        private void OnIsHighlightChanged(object sender, bool isHighlight)
        {
            if (isHighlight)
            {
                Panel.SetZIndex(this, 1);
            }
            else
            {
                Panel.SetZIndex(this, 0);
            }
        }

        // UC的附属操作
        // NOTE: 辅助线安排后，基本不会更新
        public void Apply(LogTransInfo logTransInfo, RenderViewApplyConfig applyConfig)
        {
            var newLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", newLogTransInfo);

            // Setting DataContext first lets DataContextChanged update ViewName, when the model
            // differs, before EnsureTileIndicatorV2 computes the inset.
            DataContext = applyConfig.ViewModel;
            UpdateTileIndicatorVisibility();
            OwnerPanel = applyConfig.Locator;
            OwnerPanel.Children.Add(this);
            Panel.SetZIndex(this, 0);
            // The control is added at z-index 0 and left hidden when Apply returns.
            OwnerPanel.HideWpfControl(newLogTransInfo, this);

            LogInfo("End", newLogTransInfo);
        }

        // UC的附属操作
        // NOTE: 辅助线安排后，基本不会更新
        public void Free(LogTransInfo logTransInfo)
        {
            var newLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", newLogTransInfo);

            CollapseTileIndicators();
            // OwnerPanel is null only if Apply never ran; Free does not clear it.
            if (OwnerPanel != null)
            {
                OwnerPanel.HideWpfControl(newLogTransInfo, this);
                OwnerPanel.Children.Remove(this);
            }
            ViewName = ViewType.Unknown;
            OwnerToken = "UnSet";
            // Clearing DataContext raises DataContextChanged, which unhooks the highlight handler
            // and leaves ViewName at Unknown.
            DataContext = null;

            LogInfo("End", newLogTransInfo);
        }

        private void UpdateTileIndicatorVisibility()
        {
            // The flag is read on every Apply, so a flag change takes effect the next time a view
            // model is applied.
            var isAudioStateImprovementEnabled = CommonServiceCenter.RoomsFeatureFlagService.IsEnableAudioStateImprovement.Value;
            LogInfo($"UpdateTileIndicatorVisibility,Start,IsAudioStateImprovementEnabled={isAudioStateImprovementEnabled},V2Child={GetIndicatorChildLogInfo(IndicatorV2Border.Child)},LegacyChild={GetIndicatorChildLogInfo(IndicatorBorder.Child)}");
            if (isAudioStateImprovementEnabled)
            {
                EnsureTileIndicatorV2();
                // The other variant's child is dropped so only one indicator instance stays
                // attached at a time.
                IndicatorBorder.Child = null;
                IndicatorV2Holder.Visibility = Visibility.Visible;
                IndicatorHolder.Visibility = Visibility.Collapsed;

                LogInfo($"UpdateTileIndicatorVisibility,UseV2,End,V2Visibility={IndicatorV2Holder.Visibility},LegacyVisibility={IndicatorHolder.Visibility},V2Child={GetIndicatorChildLogInfo(IndicatorV2Border.Child)},LegacyChild={GetIndicatorChildLogInfo(IndicatorBorder.Child)}");
                return;
            }

            EnsureTileIndicator();
            IndicatorV2Border.Child = null;
            IndicatorV2Holder.Visibility = Visibility.Collapsed;
            IndicatorHolder.Visibility = Visibility.Visible;
            LogInfo($"UpdateTileIndicatorVisibility,UseLegacy,End,V2Visibility={IndicatorV2Holder.Visibility},LegacyVisibility={IndicatorHolder.Visibility},V2Child={GetIndicatorChildLogInfo(IndicatorV2Border.Child)},LegacyChild={GetIndicatorChildLogInfo(IndicatorBorder.Child)}");
        }

        private void CollapseTileIndicators()
        {
            LogInfo($"CollapseTileIndicators,Start,V2Child={GetIndicatorChildLogInfo(IndicatorV2Border.Child)},LegacyChild={GetIndicatorChildLogInfo(IndicatorBorder.Child)}");
            IndicatorV2Border.Child = null;
            IndicatorBorder.Child = null;
            IndicatorV2Holder.Visibility = Visibility.Collapsed;
            IndicatorHolder.Visibility = Visibility.Collapsed;
            LogInfo($"CollapseTileIndicators,End,V2Visibility={IndicatorV2Holder.Visibility},LegacyVisibility={IndicatorHolder.Visibility},V2Child={GetIndicatorChildLogInfo(IndicatorV2Border.Child)},LegacyChild={GetIndicatorChildLogInfo(IndicatorBorder.Child)}");
        }

        private void EnsureTileIndicatorV2()
        {
            // An existing V2 child is reused; only its inset is refreshed for the current
            // ViewName.
            if (IndicatorV2Border.Child != null)
            {
                UpdateTileIndicatorV2BottomInset();
                LogInfo($"EnsureTileIndicatorV2,ReturnExisting,ViewName={ViewName},Child={GetIndicatorChildLogInfo(IndicatorV2Border.Child)}");
                return;
            }

            var bottomInset = GetTileIndicatorV2BottomInset(ViewName);
            IndicatorV2Border.Child = new TileIndicatorV2
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                AutomationIdPrefix = "P",
                UseVideoTileFontSize = true,
                BottomInset = bottomInset
            };
            LogInfo($"EnsureTileIndicatorV2,Created,ViewName={ViewName},BottomInset={bottomInset},Child={GetIndicatorChildLogInfo(IndicatorV2Border.Child)}");
        }

        /// <summary>
        /// With every fallback in use: Filmstrip gives 4; Stream_1_1 outside a webinar gives
        /// max(12, 23 + 2 - 8) = 17; every other case gives 12.
        /// </summary>
        private double GetTileIndicatorV2BottomInset(ViewType viewName)
        {
            // Read before the Filmstrip check, so a missing default resource is logged even for
            // Filmstrip tiles.
            var defaultBottomInset = GetLayoutResource("TileIndicatorV2DefaultBottomInset", 12d);
            if (viewName == ViewType.Filmstrip)
            {
                return GetLayoutResource("TileIndicatorV2FilmstripBottomInset", 4d);
            }

            var isCurrentMeetingWebinar = CommonServiceCenter.ApplicationService.IsWebinarMeeting(RoomsApplication.Instance.MeetingId);
            // Only the single-stream view in a non-webinar meeting needs extra clearance above the
            // meeting info bar.
            if (viewName != ViewType.Stream_1_1 || isCurrentMeetingWebinar)
            {
                return defaultBottomInset;
            }

            var meetingInfoBottomHeight = GetLayoutResource("MeetingInfoIndicatorV2BottomHeight", 23d);
            var meetingInfoClearance = GetLayoutResource("TileIndicatorV2MeetingInfoClearance", 2d);
            var singleVideoTileMargin = GetLayoutResource("SingleVideoTileMarin", new Thickness(8));
            // Subtracting the tile's bottom margin counts the space the margin already provides;
            // Math.Max keeps the inset at least the default.
            return Math.Max(defaultBottomInset, meetingInfoBottomHeight + meetingInfoClearance - singleVideoTileMargin.Bottom);
        }

        /// <summary>
        /// TryFindResource gives null for a missing key, which fails the type test just as a value
        /// of another type does, for example an Int32 resource read as double, so both cases log
        /// and return the fallback.
        /// </summary>
        private T GetLayoutResource<T>(string resourceKey, T fallbackValue)
        {
            var resourceValue = TryFindResource(resourceKey);
            if (resourceValue is T typedResourceValue)
            {
                return typedResourceValue;
            }

            LogError($"GetLayoutResource,MissingOrInvalidResource,ResourceKey={resourceKey},FallbackValue={fallbackValue}");
            return fallbackValue;
        }

        private void UpdateTileIndicatorV2BottomInset()
        {
            if (IndicatorV2Border.Child is not TileIndicatorV2 tileIndicatorV2)
            {
                return;
            }

            var bottomInset = GetTileIndicatorV2BottomInset(ViewName);
            // Exact comparison skips the setter and the log line when the inset has not changed.
            if (tileIndicatorV2.BottomInset == bottomInset)
            {
                return;
            }

            var oldBottomInset = tileIndicatorV2.BottomInset;
            tileIndicatorV2.BottomInset = bottomInset;
            LogInfo($"UpdateTileIndicatorV2BottomInset,ViewName={ViewName},OldBottomInset={oldBottomInset},NewBottomInset={bottomInset},Child={GetIndicatorChildLogInfo(tileIndicatorV2)}");
        }

        private void EnsureTileIndicator()
        {
            if (IndicatorBorder.Child != null)
            {
                LogInfo($"EnsureTileIndicator,ReturnExisting,Child={GetIndicatorChildLogInfo(IndicatorBorder.Child)}");
                return;
            }

            IndicatorBorder.Child = new TileIndicator
            {
                AutomationIdPrefix = "P",
                UseVideoTileFontSize = true
            };
            LogInfo($"EnsureTileIndicator,Created,Child={GetIndicatorChildLogInfo(IndicatorBorder.Child)}");
        }

        /// <summary>
        /// Logs the type name and hash code so separate indicator instances can be told apart
        /// across log lines.
        /// </summary>
        private static string GetIndicatorChildLogInfo(UIElement child)
        {
            return child == null ? "null" : $"{child.GetType().Name}:{child.GetHashCode()}";
        }
    }
}
