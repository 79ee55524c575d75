/*
 * Declares a theme model that reports and switches the current mode, looks up colors by key one at
 * a time or as a whole map, and reports whether loading has finished.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ixvalin;

public interface ISpringThemeController
{
    void initialize();

    void clean();

    void setDelegate(ISpringThemeControllerDelegate @delegate);

    ESpringThemeMode getCurrentThemeMode();

    void switchTheme(ESpringThemeMode mode);

    RSpringColor getColor(ESpringColorKey key);

    Dictionary<ESpringColorKey, RSpringColor> getAllColors();

    [return: MarshalAs(UnmanagedType.U1)]
    bool isLoadFinish();
}
