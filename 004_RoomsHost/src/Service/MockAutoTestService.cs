/*
 * Wraps one RoomsAutoTestService and forwards lifecycle and auto-test registration calls to it
 * through the IRoomsAutoTestService interface. OnInit hands the helper the application controller
 * from CommonServiceCenter.ApplicationService, and OnClean calls the helper's Clean. The
 * registration and removal methods pass their arguments through unchanged.
 */
using CommunityToolkit.Mvvm.Messaging;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Models;
using RoomsHost.Common.Services;
using RoomsHost.I18N;
using RoomsHost.Service.Base;
using RoomsHost.UIController;
using RoomsHost.Utils.Logger;
using RoomsHost.Common.Enums;

namespace RoomsHost.Service
{
    public class MockAutoTestService : ServiceBase
    {
        /// <summary>
        /// Made in the constructor; the calls below stay null-conditional.
        /// </summary>
        private readonly IRoomsAutoTestService _mockAutoTestHelper;
        public MockAutoTestService() => _mockAutoTestHelper = new RoomsAutoTestService();

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            _mockAutoTestHelper?.Init(logTransInfo, CommonServiceCenter.ApplicationService.Controller);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            _mockAutoTestHelper?.Clean(logTransInfo);
        }

        #region MockAutoTest AddRegisterAutoTestEvent
        /// <summary>
        /// The handler uses the CommunityToolkit messaging signature: it receives the recipient and
        /// a TransEntity wrapping the MockAutoTestCommandEntity for the given command.
        /// </summary>
        public void AddRegisterAutoTestEvent(LogTransInfo logTransInfo, object recipient, MockAutoTestCommand mockAutoTestCommand, MessageHandler<object, TransEntity<MockAutoTestCommandEntity>> handler)
        {
            _mockAutoTestHelper?.AddRegisterAutoTestEvent(logTransInfo, recipient, mockAutoTestCommand, handler);
        }

        /// <summary>
        /// Pass the same recipient object that was used when registering.
        /// </summary>
        public void RemoveRegisterEvent(LogTransInfo logTransInfo, object recipient)
        {
            _mockAutoTestHelper?.RemoveRegisterEvent(logTransInfo, recipient);
        }
        #endregion MockAutoTest AddRegisterAutoTestEvent
    }
}
