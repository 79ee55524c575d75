/*
 * Declares the callback that receives a color load result.
 */
namespace Ixvalin;

public interface ISpringThemeControllerDelegate
{
    void onColorsLoaded(RSpringColorLoadResult result);
}
