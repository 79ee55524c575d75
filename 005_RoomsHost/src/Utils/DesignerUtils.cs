/*
 * Reports whether code is running inside a visual designer by reading the default value that the
 * WPF design-mode property has for DependencyObject.
 */
namespace RoomsHost.Utils
{
    using System.ComponentModel;
    using System.Windows;

    public class DesignerUtils
    {
        public static bool IsInDesignMode // 判断是否在设计器模式
        {
            get
            {
                // 获取该属性的默认值
                var defaultValue = DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue;
                return (bool)defaultValue;
            }
        }
    }
}
