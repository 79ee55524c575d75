using System.Windows;
using System.Windows.Media;
using RoomsHost.Common.Enums;

namespace RoomsHost.Utils.Extension
{
    /// <summary>
    /// Extension forms of the ResourceUtil lookups. A missing resource is logged and gives null
    /// Data rather than an exception.
    /// </summary>
    public static class ResourceUtilExtensions
    {
        public static CommonResult<T> FindFrameworkElementResource<T>(this FrameworkElement frameworkElement, object key) where T : class
        {
            return ResourceUtil.FindFrameworkElementResource<T>(frameworkElement, key, true);
        }

        public static SolidColorBrush? GetSolidColorBrushResource(this SolidColorBrushResourceKey key)
        {
            return ResourceUtil.GetSolidColorBrushResource(key);
        }
    }
}
