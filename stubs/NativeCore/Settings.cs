// Stands in for the native meeting core, which cannot be had: the account's settings as the room
// reads them (feature flags, the features the room is compatible with, user guides, layout mode
// per display, theme colours, brand names).
// Debug settings need no behaviour: NativeObject keeps each setX and reports it through onXUpdated.
using System.Text.Json;
using Ixvalin;

namespace NativeCore;

[NativeBehaviour(typeof(IRoomsFeatureFlagController))]
internal class RoomsFeatureFlagController : NativeObject
{
    private static readonly Dictionary<string, JsonElement> s_flags = Core.Data<Dictionary<string, JsonElement>>("flags.json");

    internal static JsonElement? Flag(string key) => key != null && s_flags.TryGetValue(key, out JsonElement value) ? value : null;

    /// <summary>A boolean flag of flags.json, false when it is missing.</summary>
    internal static bool IsOn(string key) => Flag(key) is { ValueKind: JsonValueKind.True };

    /// <summary>The account's flags are ready once the controller starts.</summary>
    public void initialize() => Core.Post(() =>
    {
        Set("PublicKeyReady", true);
        Set("UserKeyReady", true);
        Notify<IRoomsFeatureFlagControllerDelegate>(d => d.onPublicFeatureFlagReady());
        Notify<IRoomsFeatureFlagControllerDelegate>(d => d.onUserFeatureFlagReady());
    });

    public bool isFeatureEnabled(string key) => isFeatureEnabledWithDefault(key, false);

    public bool isFeatureEnabledWithDefault(string key, bool defaultValue)
        => Flag(key) is { ValueKind: JsonValueKind.True or JsonValueKind.False } value ? value.GetBoolean() : defaultValue;

    public long getFeatureFlagInt(string key) => getFeatureFlagIntWithDefault(key, 0);

    public long getFeatureFlagIntWithDefault(string key, long defaultValue)
        => Flag(key) is { ValueKind: JsonValueKind.Number } value && value.TryGetInt64(out long number) ? number : defaultValue;

    public string getFeatureFlagString(string key) => getFeatureFlagStringWithDefault(key, "");

    public string getFeatureFlagStringWithDefault(string key, string defaultValue)
        => Flag(key) is { ValueKind: JsonValueKind.String } value ? value.GetString() : defaultValue;

    public string getFeatureFlagJson(string key) => getFeatureFlagJsonWithDefault(key, "");

    public string getFeatureFlagJsonWithDefault(string key, string defaultValue)
        => Flag(key) is { ValueKind: JsonValueKind.Object or JsonValueKind.Array } value ? value.GetRawText() : defaultValue;
}

/// <summary>
/// The features a signed-in room is compatible with: the codes of flags.json's compatible_features,
/// exchanged when the room signs in (SignIn.cs); the most tiles the gallery and the filmstrip bar
/// show, flags.json's gallery_max_participant_count and filmstrip_max_participant_count.
/// </summary>
internal partial class RoomApplicationViewModel
{
    public bool isFeatureCompatible(string featureCode)
        => Account.Room != null && RoomsFeatureFlagController.Flag("compatible_features") is { ValueKind: JsonValueKind.Array } codes
            && codes.EnumerateArray().Any(code => code.ToString() == featureCode);

    public int getGalleryMaxParticipantCount() => RoomsFeatureFlagController.Flag("gallery_max_participant_count")?.GetInt32() ?? 0;

    public int getFilmstripMaxParticipantCount() => RoomsFeatureFlagController.Flag("filmstrip_max_participant_count")?.GetInt32() ?? 0;
}

[NativeBehaviour(typeof(IRoomsUserGuideController))]
internal class RoomsUserGuideController : NativeObject
{
    private sealed class GuideData
    {
        public List<UserGuide> guides;
        public Dictionary<string, Dictionary<string, string>> strings;
    }

    private static readonly GuideData s_data = Core.Data<GuideData>("guides.json");
    private static readonly HashSet<string> s_exposed = new();

    /// <summary>The guides not shown yet in this exposure cycle; none while guides are off.</summary>
    public List<UserGuide> getGuides()
    {
        lock (s_exposed) { return isUserGuideEnabled() ? s_data.guides.Where(g => !s_exposed.Contains(g.id)).ToList() : new List<UserGuide>(); }
    }

    public void exposureGuide(string id)
    {
        lock (s_exposed) { s_exposed.Add(id); }
        Notify<IRoomsUserGuideControllerDelegate>(d => d.onGuideListUpdate());
    }

    public void clearExposure()
    {
        lock (s_exposed) { s_exposed.Clear(); }
        Notify<IRoomsUserGuideControllerDelegate>(d => d.onNewExposureCycle());
        Notify<IRoomsUserGuideControllerDelegate>(d => d.onGuideListUpdate());
    }

    public bool isUserGuideEnabled() => !TryGet("UserGuideEnabled", out object enabled) || (bool)enabled;

    public void setUserGuideEnabled(bool isEnable)
    {
        bool changed = isUserGuideEnabled() != isEnable;
        Set("UserGuideEnabled", isEnable);
        if (changed)
            Notify<IRoomsUserGuideControllerDelegate>(d => d.onGuideListUpdate());
    }

    public string getLocalizationString(string key, string loc)
        => new[] { loc ?? "", "en-US" }.Select(l => s_data.strings.GetValueOrDefault(l)?.GetValueOrDefault(key)).FirstOrDefault(s => s != null) ?? "";
}

[NativeBehaviour(typeof(ILayoutModeSettingController))]
internal class LayoutModeSettingController : NativeObject
{
    private static readonly Dictionary<string, LayoutModeViewModel> s_displays = new();

    /// <summary>Each display of the room keeps its own layout.</summary>
    public ILayoutModeViewModel getLayoutModeViewModel(string displayId) => (ILayoutModeViewModel)Display(displayId);

    public bool isMeetingStarted() => Meeting.InMeeting;

    private static LayoutModeViewModel Display(string displayId)
    {
        lock (s_displays)
        {
            if (!s_displays.TryGetValue(displayId ?? "", out LayoutModeViewModel display))
            {
                s_displays[displayId ?? ""] = display = (LayoutModeViewModel)Core.Create<ILayoutModeViewModel>();
                display.DisplayId = displayId;
            }
            return display;
        }
    }

    /// <summary>The layout a display shows in the meeting: its sharing layout while the room shares.</summary>
    internal static DranoNex.EHostMeetingLayoutType MeetingLayout(string displayId) => Display(displayId).getCurrentLayoutModeInfo().mode switch
    {
        ELayoutMode.ACTIVE_SPEAKER => DranoNex.EHostMeetingLayoutType.ACTIVE_SPEAKER_VIEW,
        ELayoutMode.FILM_STRIP => DranoNex.EHostMeetingLayoutType.FILM_STRIP_VIEW,
        ELayoutMode.CONTENT_ONLY => DranoNex.EHostMeetingLayoutType.CONTENT_ONLY_VIEW,
        ELayoutMode.CONTENT_WITH_SPEAKER => DranoNex.EHostMeetingLayoutType.CONTENT_WITH_SPEAKER,
        ELayoutMode.CONTENT_WITH_FILMSTRIP => DranoNex.EHostMeetingLayoutType.CONTENT_WITH_FILMSTRIP,
        _ => DranoNex.EHostMeetingLayoutType.GALLERY_VIEW,
    };
}

[NativeBehaviour(typeof(ILayoutModeViewModel))]
internal class LayoutModeViewModel : NativeObject
{
    private static readonly ELayoutMode[][] s_modes =
    {
        new[] { ELayoutMode.ACTIVE_SPEAKER, ELayoutMode.GALLERY, ELayoutMode.FILM_STRIP },
        new[] { ELayoutMode.CONTENT_ONLY, ELayoutMode.CONTENT_WITH_SPEAKER, ELayoutMode.CONTENT_WITH_FILMSTRIP },
    };

    private readonly LayoutModeInfo[] _layouts =
    {
        new() { mode = ELayoutMode.GALLERY, thumbnailEnabled = true, thumbnailVisible = true },
        new() { mode = ELayoutMode.CONTENT_WITH_SPEAKER, thumbnailEnabled = true, thumbnailVisible = true },
    };

    internal string DisplayId { get; set; }

    private LayoutModeInfo Layout(bool isSharingView) => _layouts[isSharingView ? 1 : 0];

    private static LayoutModeInfo Copy(LayoutModeInfo info, ELayoutMode mode)
        => new() { mode = mode, thumbnailEnabled = info.thumbnailEnabled, thumbnailVisible = info.thumbnailVisible, thumbnailPosition = info.thumbnailPosition, thumbnailSize = info.thumbnailSize };

    private void Changed(bool thumbnail)
    {
        var self = (ILayoutModeViewModel)this;
        Broadcast<ILayoutModeSettingControllerDelegate>(d =>
        {
            if (thumbnail)
                d.onLayoutThumbnailUpdated(self, DisplayId);
            else
                d.onLayoutModeUpdated(self, DisplayId);
        });
    }

    public List<LayoutModeInfo> getAvailableLayoutModes(bool isSharingView)
        => s_modes[isSharingView ? 1 : 0].Select(m => Copy(Layout(isSharingView), m)).ToList();

    public List<LayoutModeInfo> getCurrentAvailableLayoutModes() => getAvailableLayoutModes(Meeting.Sharing);

    public LayoutModeInfo getLayoutModeInfo(bool isSharingView) => Copy(Layout(isSharingView), Layout(isSharingView).mode);

    public LayoutModeInfo getCurrentLayoutModeInfo() => getLayoutModeInfo(Meeting.Sharing);

    public void setLayoutMode(ELayoutMode mode, bool isSharingView)
    {
        if (!s_modes[isSharingView ? 1 : 0].Contains(mode) || Layout(isSharingView).mode == mode)
            return;
        Layout(isSharingView).mode = mode;
        Changed(false);
        if (Meeting.InMeeting && isSharingView == Meeting.Sharing)
            Core.Post(() => InmeetingViewModel.TellLayouts(DisplayId));
    }

    public void setCurrentLayoutMode(ELayoutMode mode) => setLayoutMode(mode, Meeting.Sharing);

    public void setThumbnailVisible(bool visible, bool isSharingView)
    {
        Layout(isSharingView).thumbnailVisible = visible;
        Changed(true);
    }

    public void setCurrentThumbnailVisible(bool visible) => setThumbnailVisible(visible, Meeting.Sharing);

    public void setThumbnailPosition(EIconPosition position, bool isSharingView)
    {
        Layout(isSharingView).thumbnailPosition = position;
        Changed(true);
    }

    public void setCurrentThumbnailPosition(EIconPosition position) => setThumbnailPosition(position, Meeting.Sharing);

    public void setThumbnailSize(EIconSize size, bool isSharingView)
    {
        Layout(isSharingView).thumbnailSize = size;
        Changed(true);
    }

    public void setCurrentThumbnailSize(EIconSize size) => setThumbnailSize(size, Meeting.Sharing);
}

[NativeBehaviour(typeof(ISpringThemeController))]
internal class SpringThemeController : NativeObject
{
    private static readonly Dictionary<ESpringThemeMode, Dictionary<ESpringColorKey, string>> s_colors
        = Core.Data<Dictionary<ESpringThemeMode, Dictionary<ESpringColorKey, string>>>("theme.json");

    private Dictionary<ESpringColorKey, string> Colors => s_colors.GetValueOrDefault(getCurrentThemeMode()) ?? new();

    public void initialize() => Load(getCurrentThemeMode());

    public ESpringThemeMode getCurrentThemeMode() => Kept<ESpringThemeMode>("ThemeMode");

    public void switchTheme(ESpringThemeMode mode)
    {
        Set("ThemeMode", mode);
        Load(mode);
    }

    private void Load(ESpringThemeMode mode) => Core.Post(() =>
    {
        Set("LoadFinish", true);
        Notify<ISpringThemeControllerDelegate>(d => d.onColorsLoaded(new RSpringColorLoadResult { success = s_colors.ContainsKey(mode), mode = mode }));
    });

    public RSpringColor getColor(ESpringColorKey key) => Colors.TryGetValue(key, out string hex) ? new RSpringColor { hex = hex } : null;

    public Dictionary<ESpringColorKey, RSpringColor> getAllColors() => Colors.ToDictionary(c => c.Key, c => new RSpringColor { hex = c.Value });
}

[NativeBehaviour(typeof(IDynamicBrandController))]
internal class DynamicBrandController : NativeObject
{
    private sealed class BrandData
    {
        public bool supportFeedback;
        public Dictionary<string, string> names;
        public Dictionary<string, string> meetingNames;
    }

    private static readonly BrandData s_brand = Core.Data<BrandData>("brand.json");

    private static string Localized(Dictionary<string, string> texts, string localCode)
        => texts.GetValueOrDefault(localCode ?? "") ?? texts.GetValueOrDefault("en-US") ?? "";

    public string getBrandName(string localCode) => Localized(s_brand.names, localCode);

    public string getMeetingName(string localCode) => Localized(s_brand.meetingNames, localCode);

    public bool isSupportFeedback() => s_brand.supportFeedback;

    /// <summary>The privacy notice and terms are pages of the sign-in pages' server.</summary>
    public string getPrivacyNoticeLink() => Account.SigninUrlBase + "privacy";

    public string getTermOfServiceLink(string localCode) => Account.SigninUrlBase + "terms";
}

/// <summary>
/// The room's upgrade state: on init the host's version (from its runtime provider) is checked
/// against the account's versions (flags rooms_minimum_version, rooms_latest_version); the
/// upgrader's results are handed to every upgrade view.
/// </summary>
[NativeBehaviour(typeof(DranoNex.IUpgradeViewModel))]
internal class UpgradeViewModel : NativeObject
{
    private static Version Required(string key)
        => Version.TryParse(RoomsFeatureFlagController.Flag(key) is { ValueKind: JsonValueKind.String } v ? v.GetString() : null, out Version version) ? version : null;

    public void init() => Core.Post(() =>
    {
        if (!Version.TryParse(Core.RuntimeProvider?.getAppVersion(), out Version host))
            return;
        (DranoNex.EVerifyUpgradeResult result, DranoNex.EForceUpgradeReason reason) = host < Required("rooms_minimum_version")
            ? (DranoNex.EVerifyUpgradeResult.FORCE_UPGRADE, DranoNex.EForceUpgradeReason.MINI_VERSION)
            : host < Required("rooms_latest_version") ? (DranoNex.EVerifyUpgradeResult.AVAILABLE_UPGRADE, DranoNex.EForceUpgradeReason.OLD_VERSION)
            : (DranoNex.EVerifyUpgradeResult.NONE, DranoNex.EForceUpgradeReason.NONE);
        Notify<DranoNex.IUpgradeViewModelSink>(s => s.onVerifyUpgradeInfo(DranoNex.EVerifyUpgradeResult.NONE, result, reason));
    });

    public void onSyncUpgradingResult(DranoNex.EUpgradingResult status)
        => Core.Post(() => Broadcast<DranoNex.IUpgradeViewModelSink>(s => s.onSyncUpgradingResult(status)));

    public void onSyncUpgradingProcess(string recvSize, string totalSize)
        => Core.Post(() => Broadcast<DranoNex.IUpgradeViewModelSink>(s => s.onSyncUpgradingProcess(recvSize, totalSize)));
}

[NativeBehaviour(typeof(IUpgradeStatusController))]
internal class UpgradeStatusController : NativeObject
{
    public void syncUpgradeResult(bool success, bool isFirmware)
        => Core.Post(() => Notify<IUpgradeStatusControllerDelegate>(d => d.onResultAcknowledged(success, isFirmware)));
}
