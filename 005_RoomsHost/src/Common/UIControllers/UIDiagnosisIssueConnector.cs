using Ixvalin.Controllers;
using RoomsHost.Common.Interfaces;

namespace RoomsHost.Common.UIControllers
{
    public class UIDiagnosisIssueConnector : DiagnosisIssueConnector, IUIController
    {
    }
}
