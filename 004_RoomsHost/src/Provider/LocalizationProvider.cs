/*
 * Answers DranoNex string lookups. Only "r_join_brand_meeting" is mapped; any other key returns an
 * empty string.
 */
using RoomsHost.I18N;

namespace RoomsHost.Provider
{
    internal class LocalizationProvider : DranoNex.ILocalizationProvider
    {
        public string getLocaleString(string key)
        {
            if (key.Equals("r_join_brand_meeting"))
            {
                return I18NKeys.RoomsJoinBrandMeeting.GetLocalizationString();
            }

            return "";
        }
    }
}
