/*
 * Declares a model that sends meeting info, either for the current meeting or built from a brand,
 * a link and a name.
 */
namespace Ixvalin.Controllers;

public interface IHostPacController : IModel
{
    void initialize();
    void clean();
    void setDelegate(IHostPacControllerDelegate @delegate);
    void sendCurrentMeetingInfo();
    void sendMeetingInfo(string brand, string meetLink, string meetName);
}
