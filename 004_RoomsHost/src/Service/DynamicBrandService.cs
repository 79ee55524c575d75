/*
 * Reads brand-dependent names, resource paths, links, brand IDs and feature flags from the
 * UIDynamicBrandController and logs each call. The brand name, meeting name and term-of-service
 * link are requested for the current I18N culture. Four getters keep the last value in a field and
 * log when it changes, while the rest pass the controller value straight through. When the
 * controller reports a brand UI resource path change, the meeting name is read again and set on
 * RoomsApplication as the default meeting name. OnInit and OnClean attach and detach that handler.
 */
using System;
using RoomsHost.I18N;
using RoomsHost.Service.Base;
using RoomsHost.UIController;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Service
{
    public class DynamicBrandService : ServiceBase<UIDynamicBrandController>
    {
        /// <summary>
        /// Each field holds the last value its getter read. Because the getter overwrites the field
        /// whenever the value differs, the returned value always equals the fresh controller value,
        /// and the field only drives the change log.
        /// </summary>
        private string _brandName = String.Empty;
        private string _brandMeetingName = String.Empty;
        private string _brandUiResourcePath = String.Empty;
        private string _debrandResourcePath = String.Empty;

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            Controller.OnBrandUiResourcePathChange -= OnBrandUiResourcePathChange;
        }

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            Controller.OnBrandUiResourcePathChange += OnBrandUiResourcePathChange;
        }

        private void OnBrandUiResourcePathChange()
        {
            // The handler receives no arguments, so it asks the controller again for the
            // culture-specific meeting name.
            LogInfo("Start"); 
            var brandMeetingName = GetBrandMeetingName();
            RoomsApplication.Instance.SetDefaultMeetingName(brandMeetingName);
            LogInfo("End,brandMeetingName:" + brandMeetingName);
        }

        public string GetBrandName()
        {
            LogInfo("Start");
            var name = Controller.getBrandName(I18NManager.Culture.CurrentCultureName);
            // This comparison only decides whether to log the old and new values. The field is set
            // to the new name in every case where they differ.
            if (_brandName != name)
            {
                LogInfo("old=" + _brandName + ",new=" + name);
                _brandName = name;
            }
            LogInfo("End,brandName:" + _brandName);
            return _brandName;
        }

        /// <summary>
        /// Follows the same caching pattern as GetBrandName but uses getMeetingName. The
        /// resource-path change handler also calls it.
        /// </summary>
        public string GetBrandMeetingName() {
            LogInfo("Start");
            var brandMeetingName = Controller.getMeetingName(I18NManager.Culture.CurrentCultureName);
            if (_brandMeetingName !=  brandMeetingName)
            {
                LogInfo($"old={_brandMeetingName},new={brandMeetingName} ");
                _brandMeetingName = brandMeetingName;
            }
            LogInfo("End,brandMeetingName:" + _brandMeetingName);
            return _brandMeetingName;
        }
        public string GetBrandUiResourcePath()
        {
            LogInfo("Start");
            var brandUiResourcePath = Controller.getBrandUiResourcePath();
            if (_brandUiResourcePath != brandUiResourcePath)
            {
                LogInfo($"old={_brandUiResourcePath},new={brandUiResourcePath} ");
                _brandUiResourcePath = brandUiResourcePath;
            }
            // This logs the local value, which matches the field after the update above.
            LogInfo("End,brandUiResourcePath:" + brandUiResourcePath);
            return _brandUiResourcePath;
        }

        public string GetPrivacyNoticeLink()
        {
            LogInfo("Start");
            // Unlike the term-of-service link, the privacy notice link is requested without a
            // culture.
            var privacyNoticeLink = Controller.getPrivacyNoticeLink();
            LogInfo("End,privacyNoticeLink:" + privacyNoticeLink);
            return privacyNoticeLink;
        }

        public string GetTermOfServiceLink() {
            LogInfo("Start");
            var termOfServiceLink = Controller.getTermOfServiceLink(I18NManager.Culture.CurrentCultureName);
            LogInfo("End,termOfServiceLink:" + termOfServiceLink);
            return termOfServiceLink;
        }

        public string GetAccountBrandId()
        {
            LogInfo("Start");
            var brandId = Controller.getAccountBrandId();
            LogInfo("End,brandId="+brandId);
            return brandId;
        }

        public string GetMeetingBrandId()
        {
            LogInfo("Start");
            var brandId = Controller.getMeetingBrandId();
            LogInfo("End,brandId=" + brandId);
            return brandId;
        }

        /// <summary>
        /// Passes the account brand ID to isRcBrand. CheckMeetingBrandIsRc does the same with the
        /// meeting brand ID, so the two results can differ when the account and meeting brands
        /// differ.
        /// </summary>
        public bool CheckAccountBrandIsRc()
        {
            LogInfo("Start");
            var brandId = Controller.getAccountBrandId();
            bool isRc = Controller.isRcBrand(brandId);
            LogInfo($"End,brandId={brandId},IsRc={isRc}");
            return isRc;
        }

        public bool CheckMeetingBrandIsRc()
        {
            LogInfo("Start");
            var brandId = Controller.getMeetingBrandId();
            bool isRc = Controller.isRcBrand(brandId);
            LogInfo($"End,brandId={brandId},IsRc={isRc}");
            return isRc;
        }

        public string GetDebrandResourcePath()
        {
            LogInfo("Start");
            var debrandResourcePath = Controller.getDebrandResourcePath();
            // Follows the same change-logging pattern as the other cached getters. The result
            // equals what getDebrandResourcePath just returned.
            if(_debrandResourcePath != debrandResourcePath)
            {
                LogInfo($"old={_debrandResourcePath},new={debrandResourcePath} ");
                _debrandResourcePath = debrandResourcePath;
            }
            LogInfo("End,debrandResourcePath:"+ debrandResourcePath);
            return _debrandResourcePath;
        }

        public bool IsSupportFeedback()
        {
            LogInfo("Start");
            // A direct pass-through with no caching, so every call queries the controller.
            var isSupportFeedback = Controller.isSupportFeedback();
            LogInfo($"End,isSupportFeedback={isSupportFeedback}");
            return isSupportFeedback;
        }
    }
}
