/*
 * Connects an analytics inject provider and a UI analytics controller so that track and screen
 * events reach analytics. Init first initializes the provider, registers its data and the provider
 * itself with the shared CommonProviderUIService, and only then creates and initializes the
 * controller. The Track and Screen methods forward to the controller through a null check, so
 * calls made before Init or after Clean are only logged. Clean shuts down the provider, flushes
 * and cleans the controller, and then drops it.
 */
using RoomsHost.Extension;
using RoomsHost.Common.UIControllers;
using RoomsHost.Service.Base;
using RoomsHost.Tracking;
using RoomsHost.Utils.Logger;
using Ixvalin.Controllers;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace RoomsHost.Service
{
    public class DataTrackingService : ServiceBase
    {
        private readonly MixpanelAnalyticsInjectProvider _injectProvider;
        private UIAnalyticsController _uIAnalyticsController;

        public DataTrackingService()
        {
            _injectProvider = new MixpanelAnalyticsInjectProvider();
            LogInfo("constructor");
        }

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            LogInfo("Start", logTransInfo);
            _injectProvider.Init();
            // This depends on BootstraplService initializing CommonProviderUIService before this
            // service.
            BootstraplService.CommonProviderUIService.SetAnalyticsDataProvider(_injectProvider.MixpanelData);
            BootstraplService.CommonProviderUIService.SetAnalyticsProvider(_injectProvider);
            _uIAnalyticsController = new UIAnalyticsController();
            _uIAnalyticsController.initialize();
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            LogInfo("Start", logTransInfo);
            _injectProvider.Clean();
            // Flushing comes before clean; setting the field to null afterwards turns later Track
            // and Screen calls into no-ops.
            _uIAnalyticsController.flush();
            _uIAnalyticsController.clean();
            _uIAnalyticsController = null;
            LogInfo("End", logTransInfo);
        }

        public void UpdateEnv(LogTransInfo logTransInfo)
        {
            var tmpLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", tmpLogTransInfo);
            _injectProvider.UpdateEnv(tmpLogTransInfo);
            LogInfo("End", tmpLogTransInfo);
        }

        public void Track(string eventName)
        {
            LogInfo($"Start, Track1 eventName:{eventName}");
            // Passes null properties to the controller, unlike Screen, which passes an empty
            // dictionary.
            _uIAnalyticsController?.track(eventName, null);
            LogInfo($"End, Track1 eventName:{eventName}");
        }

        public void Track(string eventName, ConcurrentDictionary<string, object> properties)
        {
            LogInfo($"Start, Track2 eventName:{eventName}");
            // The values are converted into a string-keyed dictionary of strings before they reach
            // the controller.
            _uIAnalyticsController?.track(eventName, properties.ConvertToStringDict());
            LogInfo($"End, Track2 eventName:{eventName}");
        }

        public void Screen(string name)
        {
            LogInfo($"Start, Screen eventName:{name}");
            _uIAnalyticsController?.screen(name, new Dictionary<string, string>());
            LogInfo($"End, Screen eventName:{name}");
        }

        public void ScreenWithProperties(string name, ConcurrentDictionary<string, object> properties)
        {
            LogInfo($"Start, Screen1 eventName:{name}");
            _uIAnalyticsController?.screen(name, properties.ConvertToStringDict());
            LogInfo($"End, Screen1 eventName:{name}");
        }
    }
}
