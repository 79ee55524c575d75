/*
 * Renders a reaction notification from an event name and a participant name. Both properties
 * funnel into UpdateContent, which looks up an icon and a localization key for the event,
 * truncates the name, and fills the icon image and two text blocks. The control also refreshes on
 * load and on every culture change while loaded, subscribing to the culture event in Loaded and
 * detaching in Unloaded. Only the raise-hand event is recognized; any other name clears the
 * content.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using DranoNex;

using RoomsHost.I18N;
using RoomsHost.Utils.Extension;
using RoomsHost.Views.Banners;
using IFormatProvider = RoomsHost.Views.Banners.IFormatProvider;

namespace RoomsHost.UserControls;

/// <summary>
/// Interaction logic for ReactionNotificationIndicatorV2.xaml
/// </summary>
public partial class ReactionNotificationIndicatorV2 : UserControl
{
    public static readonly DependencyProperty EventNameProperty =
        DependencyProperty.Register(nameof(EventName), typeof(string), typeof(ReactionNotificationIndicatorV2),
            new PropertyMetadata(string.Empty, OnContentPropertyChanged));

    public static readonly DependencyProperty ParticipantNameProperty =
        DependencyProperty.Register(nameof(ParticipantName), typeof(string), typeof(ReactionNotificationIndicatorV2),
            new PropertyMetadata(string.Empty, OnContentPropertyChanged));

    public ReactionNotificationIndicatorV2()
    {
        InitializeComponent();
        Loaded += OnLoaded;
        Unloaded += OnUnloaded;
    }

    public string EventName
    {
        get => (string)GetValue(EventNameProperty);
        set => SetValue(EventNameProperty, value);
    }

    public string ParticipantName
    {
        get => (string)GetValue(ParticipantNameProperty);
        set => SetValue(ParticipantNameProperty, value);
    }

    private static void OnContentPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
        if (sender is ReactionNotificationIndicatorV2 reactionNotificationIndicatorV2)
        {
            reactionNotificationIndicatorV2.UpdateContent();
        }
    }

    /// <summary>
    /// Refreshes here as well because the culture may have changed while the control was out of the
    /// tree and not subscribed.
    /// </summary>
    private void OnLoaded(object sender, RoutedEventArgs args)
    {
        I18NManager.Culture.CultureChanged += OnCultureChanged;
        UpdateContent();
    }

    private void OnUnloaded(object sender, RoutedEventArgs args)
    {
        I18NManager.Culture.CultureChanged -= OnCultureChanged;
    }

    private void OnCultureChanged(object sender, System.Globalization.CultureInfo culture)
    {
        UpdateContent();
    }

    private void UpdateContent()
    {
        // An unrecognized event clears the image and both texts rather than leaving a stale
        // reaction visible.
        if (!TryGetContent(EventName, out var localizationKey, out var reactionIcon))
        {
            ReactionIconImage.Source = null;
            ParticipantNameText.Text = string.Empty;
            ReactionContentText.Text = string.Empty;
            return;
        }

        // The truncation formatter yields a sequence and only its first entry is used; an empty
        // sequence or a null entry becomes an empty string.
        var truncatedParticipantName = IFormatProvider.BannerUserNameDisplayNameTruncation.Format(ParticipantName).FirstOrDefault() ?? string.Empty;
        var localizedContentBlocks = localizationKey.GetLocalizationBlock(truncatedParticipantName).ToArray();

        ReactionIconImage.Source = reactionIcon;
        ParticipantNameText.Text = truncatedParticipantName;
        // Keeps only the blocks at even positions, e.g. five blocks at indices 0 to 4 give blocks
        // 0, 2 and 4 joined; odd-indexed blocks are dropped from this text.
        ReactionContentText.Text = string.Concat(localizedContentBlocks.Where((block, index) => index % 2 == 0));
    }

    private bool TryGetContent(string eventName, out I18NKeys localizationKey, out ImageSource? reactionIcon)
    {
        if (eventName == nameof(BeldavoEventName.ReactionRaiseHand))
        {
            localizationKey = I18NKeys.BannerRaiseHand;
            reactionIcon = this.FindFrameworkElementResource<ImageSource>("UMIRaiseHandV2").Data;
            return true;
        }

        // The out parameters must be assigned on every path; UpdateContent ignores these values
        // when false is returned.
        localizationKey = I18NKeys.MainWindowTitle;
        reactionIcon = null;
        return false;
    }
}
