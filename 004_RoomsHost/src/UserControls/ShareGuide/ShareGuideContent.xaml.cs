/*
 * Shows one share-guide page, picked by ShareGuideType, inside shareGuideContentRoot through a
 * MutualContainerManager. The type property's change callback creates each page class on first
 * use, caches it in a field and hands it to the manager; both pair code types share one page, and
 * both Galaxy wireless types share another. It also defines an attached PagePadding property for
 * FlowDocument. Once set, it writes the value to the document and watches the document's own
 * PagePadding, putting the attached value back after any other change until the document unloads.
 * Password is a plain string dependency property that defaults to empty.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using RoomsHost.Common.Managers;
using RoomsHost.Common.Models;
using RoomsHost.Views.Bases;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;

namespace RoomsHost.UserControls.ShareGuide;

public partial class ShareGuideContent : RoomsUserControl
{
    /// <summary>
    /// The change callback acts only when the target is a FlowDocument; on other targets the value
    /// is stored but has no effect.
    /// </summary>
    public static readonly DependencyProperty PagePaddingProperty =
        DependencyProperty.RegisterAttached("PagePadding", typeof(Thickness), typeof(ShareGuideContent),
            new UIPropertyMetadata(new Thickness(double.NegativeInfinity), (o, args) =>
            {
                var fd = o as FlowDocument;
                if (fd == null)
                    return;

                var prop = DependencyPropertyDescriptor.FromProperty(FlowDocument.PagePaddingProperty, typeof(FlowDocument));
                // Removing before assigning keeps the assignment below from firing PaddingChanged,
                // and keeps repeated sets from adding a second watcher.
                prop.RemoveValueChanged(fd, PaddingChanged);
                fd.PagePadding = (Thickness)args.NewValue;
                prop.AddValueChanged(fd, PaddingChanged);

                fd.Unloaded += Fd_Unloaded;
            }));
    public static readonly DependencyProperty PasswordProperty =
            DependencyProperty.Register(nameof(Password),
            typeof(string), typeof(ShareGuideContent),
            new PropertyMetadata(string.Empty));

    /// <summary>
    /// WPF runs this callback only when the value actually changes, so setting the default type
    /// again shows no page.
    /// </summary>
    public static readonly DependencyProperty ShareGuideTypeProperty =
        DependencyProperty.Register(
            nameof(ShareGuideType),
            typeof(UIShareGuideType),
            typeof(ShareGuideContent),
            new PropertyMetadata(
                UIShareGuideType.DesktopWithPairCodeWithoutMeetingStarted,
                (sender, args) =>
                {
                    if (sender is ShareGuideContent tc)
                        tc.OnPropertyChangedCallback();
                }));
    private MutualContainerManager _mutualContainerManager;
    private ShareGuideContentDesktopWithMeetingId? _desktopWithMeetingId;
    private ShareGuideContentDesktopWithPairCode? _desktopWithPairCode;
    private ShareGuideContentBrowser? _browser;
    private ShareGuideContentWirelessly? _wirelessly;
    private ShareGuideContentWebinar? _webinar;
    private ShareGuideContentHDMI? _hdmi;
    
    public static Thickness GetPagePadding(DependencyObject obj) {
        return (Thickness)obj.GetValue(PagePaddingProperty);
    }

    public static void SetPagePadding(DependencyObject obj, Thickness value) {
        obj.SetValue(PagePaddingProperty, value);
    }

    /// <summary>
    /// Stops watching when the document unloads, so the static descriptor no longer keeps a handler
    /// on that document.
    /// </summary>
    static void Fd_Unloaded(object sender, RoutedEventArgs e)
    {
        if (sender is FlowDocument fd) {
            fd.Unloaded -= Fd_Unloaded;
            DependencyPropertyDescriptor.FromProperty(FlowDocument.PagePaddingProperty, typeof(FlowDocument))
                .RemoveValueChanged(fd, PaddingChanged);
        }
    }
    /// <summary>
    /// Writes the attached value back over any outside change to the document's PagePadding.
    /// </summary>
    public static void PaddingChanged(object? sender, EventArgs e) {
        if (sender == null)
            return;
        
        ((FlowDocument)sender).PagePadding = GetPagePadding((DependencyObject)sender);
    }
    public string Password
    {
        get => (string)GetValue(PasswordProperty);
        set => SetValue(PasswordProperty, value);
    }
    public ShareGuideContent()
    {
        InitializeComponent();
        // Needs shareGuideContentRoot, which exists only after InitializeComponent.
        _mutualContainerManager = new MutualContainerManager(shareGuideContentRoot);
    }

    protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
    {
        base.OnBindDisplayInfo(logTransInfo, deviceId);
        _mutualContainerManager.BindDisplayInfo(logTransInfo, deviceId);
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        _mutualContainerManager.ClearContent(logTransInfo);
        _mutualContainerManager = null!;
        _desktopWithMeetingId = null;
        _desktopWithPairCode = null;
        _browser = null;
        _wirelessly = null;
        _hdmi = null;
        
        base.OnClean(logTransInfo);
    }
    
    public UIShareGuideType ShareGuideType
    {
        get => (UIShareGuideType)GetValue(ShareGuideTypeProperty);
        set => SetValue(ShareGuideTypeProperty, value);
    }

    /// <summary>
    /// Uses a new log transaction, because a property callback has no caller context.
    /// </summary>
    private void OnPropertyChangedCallback()
    {
        var logTransInfo = new LogTransInfo();
        LogInfo($"Start! type={ShareGuideType}", logTransInfo);
        switch (ShareGuideType)
        {
            case UIShareGuideType.DesktopWithPairCodeMeeting:
            case UIShareGuideType.DesktopWithPairCodeWithoutMeetingStarted:
                // The ??= makes one instance per page class and reuses it every time that type
                // comes back.
                _desktopWithPairCode ??= new ShareGuideContentDesktopWithPairCode();
                _mutualContainerManager.ShowContent(logTransInfo, _desktopWithPairCode);
                break;
            case UIShareGuideType.DesktopWithMeetingId:
                _desktopWithMeetingId ??= new ShareGuideContentDesktopWithMeetingId();
                _mutualContainerManager.ShowContent(logTransInfo, _desktopWithMeetingId);
                break;
            case UIShareGuideType.Browser:
                _browser ??= new ShareGuideContentBrowser();
                _mutualContainerManager.ShowContent(logTransInfo, _browser);
                break;
            case UIShareGuideType.GalaxyWirelessWithStart:
            case UIShareGuideType.GalaxyWirelessWithoutStart:
                _wirelessly ??= new ShareGuideContentWirelessly();
                _mutualContainerManager.ShowContent(logTransInfo, _wirelessly);
                break;
            case UIShareGuideType.Webinar:
                _webinar ??= new ShareGuideContentWebinar();
                _mutualContainerManager.ShowContent(logTransInfo, _webinar);
                break;
            // No page is handed to the manager, so the page shown before stays on screen.
            case UIShareGuideType.Unknown:
                LogWarn("set null", logTransInfo);
                break;
            case UIShareGuideType.HDMI:
                _hdmi ??= new ShareGuideContentHDMI();
                _mutualContainerManager.ShowContent(logTransInfo, _hdmi);
                break;
        }
        LogInfo($"End! type={ShareGuideType}", logTransInfo);
    }
}
