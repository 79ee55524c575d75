/*
 * Declares an analytics model: lifecycle calls, a delegate hookup, and track and screen calls that
 * each take a name and a string-keyed property map, plus flush and reset.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Ixvalin.Controllers;

public interface IAnalyticsController : IModel
{
    void initialize();

    void clean();

    void setDelegate(IAnalyticsControllerDelegate @delegate);

    void track(string name, Dictionary<string, string> properties);

    void screen(string name, Dictionary<string, string> properties);

    void flush();

    void reset();
}
