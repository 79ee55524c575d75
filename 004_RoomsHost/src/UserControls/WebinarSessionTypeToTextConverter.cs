/*
 * Maps a WebinarSessionType to its localized label for one-way bindings, reading the localization
 * at each conversion.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using RoomsHost.I18N;
using RoomsHost.ViewModels.Meeting;

namespace RoomsHost.UserControls;

public class WebinarSessionTypeToTextConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // None, an undefined enum value or a non-enum input all give an empty string; the culture
        // argument is not used.
        if (value is WebinarSessionType type)
        {
            return type switch
            {
                WebinarSessionType.LiveSession => I18NKeys.WebinarLiveSessionTypeText.GetLocalizationString(),
                WebinarSessionType.PrepSession => I18NKeys.WebinarPrepSessionTypeText.GetLocalizationString(),
                WebinarSessionType.DebriefSession => I18NKeys.WebinarDebriefSessionTypeText.GetLocalizationString(),
                _ => string.Empty,
            };
        }

        return string.Empty;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Binding.DoNothing makes a two-way binding leave the source unchanged.
        return Binding.DoNothing;
    }
}
