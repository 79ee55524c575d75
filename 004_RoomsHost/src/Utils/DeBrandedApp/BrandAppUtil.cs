/*
 * Switches the application's brand resources to match the current view or meeting. A view maps to
 * a brand id, which maps to a UI resource path, with fallbacks to DeBrandId's path at both steps.
 * LoadResourceDictionary then replaces the merged dictionary whose source names BrandInfo.xaml
 * with one loaded from that path. lastPath is shared across calls, so asking again for the path
 * already loaded does nothing.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Service;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace RoomsHost.Utils.DeBrandedApp
{
    public class BrandAppUtil : RoomsBaseClass
    {
        public const string DeBrandId = "Rooms_DeBrand";
        public const string NotLoggedInBrandId = "Rooms_NotLoggedIn_Brand";
        public const string BrandInfoXamlFileName = "BrandInfo.xaml";
        /// <summary>
        /// Shared instance; the constructor is public, so separate instances with their own
        /// lastPath can still be created.
        /// </summary>
        public static BrandAppUtil Instance { get; } = new BrandAppUtil();
        /// <summary>
        /// Holds the path most recently merged, and is checked before any dictionary is swapped.
        /// </summary>
        private string lastPath = string.Empty;
        public BrandAppUtil()
        {
            LogInfo($"LoadDefalueValues," +
                $"DeBrandId={DeBrandId},NotLoggedInBrandId={NotLoggedInBrandId},");
        }
        public void LoadBrandInfoByMeetingView(LogTransInfo logTransInfo, MeetingView meetingView)
        {
            LogTransInfo transInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start,meetingView={meetingView}",
                transInfo);
            // The Meeting_Pairing case leaves whatever brand resources are already loaded, while
            // unlisted views only log a warning.
            switch (meetingView)
            {
                case MeetingView.NotLoggedIn:
                case MeetingView.HomeView_Login:
                    LoadNotLoggedInBrandInfo(transInfo);
                    break;

                case MeetingView.HomeView_HomeCalendar:
                case MeetingView.HomeView_Calendar:
                    LoadHomeViewBrandInfo(transInfo);
                    break;

                case MeetingView.Meeting_Pairing:
                    break;

                default:
                    LogWarn($"Unknow View ={meetingView}");
                    break;
            }
            LogInfo($"End", transInfo);
        }

        public void LoadMeetingBrandInfo(LogTransInfo logTransInfo)
        {
            LogTransInfo transInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start", transInfo);
            // Meetings only change UI resources; LoadThirdServiceConfig is not called on this
            // path.
            string brandId = ServiceCenter.DynamicBrandService.GetMeetingBrandId();
            LogInfo("GetMeetingBrandId=" + brandId, transInfo);
            LoadUIResourceByBrandId(transInfo, brandId);
            LogInfo($"End", transInfo);
        }

        private void LoadNotLoggedInBrandInfo(LogTransInfo logTransInfo)
        {
            LogTransInfo transInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start", transInfo);

            // The not-logged-in brand uses a fixed id instead of asking the brand service.
            LoadUIResourceByBrandId(transInfo, NotLoggedInBrandId);

            LoadThirdServiceConfig(transInfo, NotLoggedInBrandId);

            LogInfo($"End", transInfo);
        }

        private void LoadHomeViewBrandInfo(LogTransInfo logTransInfo)
        {
            LogTransInfo transInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start", transInfo);
            string brandId = ServiceCenter.DynamicBrandService.GetAccountBrandId();
            LogInfo("GetUserBrandId=" + brandId, transInfo);
            LoadUIResourceByBrandId(transInfo, brandId);

            LoadThirdServiceConfig(transInfo, brandId);

            LogInfo($"End", transInfo);
        }

        private void LoadUIResourceByBrandId(LogTransInfo logTransInfo, string brandId)
        {
            LogTransInfo transInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start,brandId=" + brandId);
            // An empty id is replaced so the resource lookup below always gets an id.
            if (string.IsNullOrEmpty(brandId))
            {
                brandId = DeBrandId;
                LogInfo("brandId IsNullOrEmpty,So brandId=DeBrandId", transInfo);
            }
            string path = RoomsApplication.Instance.GetUiResourcePathById(brandId);
            // A brand with no registered path falls back to DeBrandId's resources, though the log
            // still reports the requested brand id.
            if (string.IsNullOrEmpty(path))
            {
                path = RoomsApplication.Instance.GetUiResourcePathById(DeBrandId);
                LogInfo($"brandID={brandId},Get GetUiResourcePathById IsNullOrEmpty,So Get DeBrandId UiResource,Path={path}"
                   , transInfo);
            }
            else
            {
                LogInfo($"brandId={brandId},uiPath={path}",
                    transInfo);
            }
            LoadResourceDictionary(transInfo, path);
            LogInfo($"End", transInfo);
        }

        private void LoadThirdServiceConfig(LogTransInfo logTransInfo, string brandId)
        {
            LogTransInfo transInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start,brandId={brandId}", transInfo);
            if (string.IsNullOrEmpty(brandId))
            {
                brandId = DeBrandId;
                LogInfo($"Return,brandId IsNullOrEmpty,So brandId=DeBrandId", transInfo);
                return;
            }
            LogInfo($"End", transInfo);
        }

        private void LoadResourceDictionary(LogTransInfo logTransInfo, string sourcePath)
        {
            LogTransInfo transInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start,sourcePath=" + sourcePath, transInfo);
            // Skipping a repeated path avoids removing and re-adding an identical dictionary.
            if (lastPath.Equals(sourcePath))
            {
                LogInfo("Return,lastPath.Equals(sourcePath)", transInfo);
                return; ;
            }
            LogInfo("lastPath=" + lastPath, transInfo);

            // Copies the merged dictionaries into a list before searching, so the search does not
            // enumerate the collection that Remove changes below.
            List<ResourceDictionary> resourceDictionaryList = new List<ResourceDictionary>();
            // 枚举所有引用的资源集合
            foreach (ResourceDictionary item in Application.Current.Resources.MergedDictionaries)
            {
                resourceDictionaryList.Add(item);
            }
            // Only the first merged dictionary whose source string contains BrandInfo.xaml is
            // taken out, so other dictionaries are left in place.
            ResourceDictionary? resourceDictionary = resourceDictionaryList.FirstOrDefault(d => d.Source.OriginalString.Contains(BrandInfoXamlFileName));
            if (resourceDictionary != null)
            {
                Application.Current.Resources.MergedDictionaries.Remove(resourceDictionary);
                LogInfo("MergedDictionaries.Remove,resourceDictionary=" +
                   resourceDictionary.Source.OriginalString, transInfo);

            }
            else
            {
                LogWarn("resourceDictionary=Null", transInfo);
            }

            // Built by plain concatenation after "component", so sourcePath has to begin with a
            // slash to form a valid pack URI.
            resourceDictionary = new ResourceDictionary { Source = new Uri("pack://application:,,,/RoomsHost;component" + sourcePath) };

            // Added last; WPF looks up keys in later merged dictionaries first, so brand values
            // override same-named keys from earlier dictionaries.
            Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
            LogInfo("MergedDictionaries.Load,resourceDictionary=" +
                        resourceDictionary.Source.OriginalString, transInfo);
            // Updated only after the new dictionary has been added, so a failed load leaves the
            // previous path recorded.
            lastPath = sourcePath;
            LogInfo("End", transInfo);
        }
    }
}
