/*
 * Declares a reporting model. Events go out either by enum type or by a raw type string, each with
 * a string body, and each call returns a one-byte bool.
 */
using System.Runtime.InteropServices;

namespace Ixvalin.Controllers;

public interface IKibanaReportController : IModel
{
    void initialize();
    void clean();
    void setDelegate(IKibanaReportControllerDelegate @delegate);
    [return: MarshalAs(UnmanagedType.U1)]
    bool reportEvent(KibanaEventType eventType, string eventBody);
    [return: MarshalAs(UnmanagedType.U1)]
    bool reportEventOrginal(string eventType, string eventBody);
}
