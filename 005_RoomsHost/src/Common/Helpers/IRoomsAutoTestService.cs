/*
 * Declares an auto-test service. It is initialized with the application controller and cleaned up
 * later. It registers per-recipient handlers for a MockAutoTestCommand through the
 * CommunityToolkit messenger handler type and removes them by recipient.
 */
using CommunityToolkit.Mvvm.Messaging;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Models;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Common.Helpers
{
    public interface IRoomsAutoTestService
    {
        bool IsSupportAuoTestHttpServer { get; }

        void Init(LogTransInfo logTransInfo, UIController.UIApplicationController applicationController);

        void Clean(LogTransInfo logTransInfo);

        void AddRegisterAutoTestEvent(LogTransInfo logTransInfo, object recipient, MockAutoTestCommand mockAutoTestCommand,
            MessageHandler<object,TransEntity<MockAutoTestCommandEntity>> handler);

        void RemoveRegisterEvent(LogTransInfo logTransInfo, object recipient);
    }
}
