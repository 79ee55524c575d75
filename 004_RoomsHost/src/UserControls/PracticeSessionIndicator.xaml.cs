/*
 * Displays a webinar session's type label, live time and record status, and keeps the control's
 * automation id in step with the current values. Setting SessionType stamps an automation id and
 * calls SetSessionType, which writes the localized label into SessionText. RecordStatus only
 * changes the automation id. RecordStatusToVisibilityConvertor is a separate multi-binding
 * converter that turns a session type and a record status into a Visibility.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Data;

using RoomsHost.I18N;
using RoomsHost.ViewModels.Meeting;

namespace RoomsHost.UserControls;

/// <summary>
/// Interaction logic for PracticeSessionIndicator.xaml
/// </summary>
public partial class PracticeSessionIndicator : UserControl
{
    public static readonly DependencyProperty RecordStatusProperty =
        DependencyProperty.Register(nameof(RecordStatus), typeof(string), typeof(PracticeSessionIndicator),
            new PropertyMetadata(string.Empty, (sender, e) =>
            {
                // Each change replaces the automation id, e.g. RecordStatus "X" gives "PSI_RS_X".
                // SessionType writes the same automation id, so whichever of the two changed last
                // decides it.
                AutomationProperties.SetAutomationId(sender as PracticeSessionIndicator, $"PSI_RS_{e.NewValue}");
            }));

    public static readonly DependencyProperty SessionTypeProperty =
        DependencyProperty.Register(nameof(SessionType), typeof(WebinarSessionType), typeof(PracticeSessionIndicator),
            new PropertyMetadata(WebinarSessionType.None, (sender, e) =>
            {
                if (sender is PracticeSessionIndicator sessionType)
                {
                    AutomationProperties.SetAutomationId(sessionType, $"PSI_ST_{e.NewValue}");
                    // Setting None after another type still reaches SetSessionType, which then
                    // leaves SessionText at its previous label.
                    if (e.NewValue is WebinarSessionType modeType)
                    {
                        sessionType.SetSessionType(modeType);
                    }
                }
            }));

    /// <summary>
    /// Defaults to a fixed English label that stays until SetSessionType assigns a localized one.
    /// </summary>
    public static readonly DependencyProperty SessionTextProperty =
        DependencyProperty.Register(nameof(SessionText), typeof(string), typeof(PracticeSessionIndicator),
            new PropertyMetadata("Prep session"));

    public static readonly DependencyProperty LiveTimeProperty =
        DependencyProperty.Register(nameof(LiveTime), typeof(string),
            typeof(PracticeSessionIndicator), new PropertyMetadata("00:00"));

    public PracticeSessionIndicator()
    {
        InitializeComponent();
    }

    public string RecordStatus
    {
        get => (string)GetValue(RecordStatusProperty);
        set => SetValue(RecordStatusProperty, value);
    }

    public WebinarSessionType SessionType
    {
        get => (WebinarSessionType)GetValue(SessionTypeProperty);
        set => SetValue(SessionTypeProperty, value);
    }

    public string SessionText
    {
        get => (string)GetValue(SessionTextProperty);
        set => SetValue(SessionTextProperty, value);
    }

    public string LiveTime
    {
        get => (string)GetValue(LiveTimeProperty);
        set => SetValue(LiveTimeProperty, value);
    }

    /// <summary>
    /// Overwrites SessionText, so a value set directly is lost on the next type change. The label
    /// is localized at call time, and None leaves the current text in place.
    /// </summary>
    public void SetSessionType(WebinarSessionType sesstionType)
    {
        switch (sesstionType)
        {
            case WebinarSessionType.None:
                break;
            case WebinarSessionType.LiveSession:
                SessionText = I18NKeys.WebinarLiveSessionTypeText.GetLocalizationString();
                break;
            case WebinarSessionType.PrepSession:
                SessionText = I18NKeys.WebinarPrepSessionTypeText.GetLocalizationString();
                break;
            case WebinarSessionType.DebriefSession:
                SessionText = I18NKeys.WebinarDebriefSessionTypeText.GetLocalizationString();
                break;
        }
    }
}

public class RecordStatusToVisibilityConvertor : IMultiValueConverter
{
    /// <summary>
    /// Expects exactly two values, the session type first and the record status second; a wrong
    /// count or a non-enum first value gives Collapsed. Otherwise the result is Visible, except
    /// when the type is LiveSession and the status text equals the fixed literal. For example,
    /// (PrepSession, anything) is Visible, while (LiveSession, that literal) is Collapsed.
    /// </summary>
    public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        if (values != null && values.Length == 2)
        {
            if (values[0] is WebinarSessionType type)
            {
                if (type != WebinarSessionType.LiveSession || values[1].ToString() != "REORDING")
                {
                    return Visibility.Visible;
                }
            }
        }
        return Visibility.Collapsed;
    }

    /// <summary>
    /// Conversion is one-way; returning null supplies no source values.
    /// </summary>
    public object[]? ConvertBack(object value, Type[] targetTypes, object parameter,
        System.Globalization.CultureInfo culture)
    {
        return null;
    }
}
