/*
 * Maps a webinar session type to a visibility, so that an element shows only for live sessions.
 */
using RoomsHost.ViewModels.Meeting;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace RoomsHost.Utils.MVVM.Converters
{
    public class WebinarSessionTypeConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value, anything that is not a WebinarSessionType, and every type other than
            // LiveSession all fall through to Collapsed.
            if(value is WebinarSessionType type)
            {
                if(type == WebinarSessionType.LiveSession)
                {
                    return Visibility.Visible;
                }
            }

            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only Visible maps back to LiveSession; Hidden, Collapsed or a non-Visibility value
            // all yield PrepSession.
            if (value is Visibility type)
            {
                if (type == Visibility.Visible)
                {
                    return WebinarSessionType.LiveSession;
                }
            }

            return WebinarSessionType.PrepSession;
        }
    }
}
