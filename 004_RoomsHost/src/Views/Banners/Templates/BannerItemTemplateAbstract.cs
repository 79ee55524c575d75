/*
 * Caches one instance of each template UserControl type, so every banner item that names the same
 * template shares one control and its resources.
 */
using System.Collections.Concurrent;
using RoomsHost.Utils.Extension;
using System.Windows;

namespace RoomsHost.Views.Banners.Templates
{
    // BannerItemTemplateAbstract
    public abstract class BannerItemTemplateAbstract : System.Windows.Controls.UserControl
    {
        private static readonly ConcurrentDictionary<string, BannerItemTemplateAbstract> instances = new();

        public static BannerItemTemplateAbstract GetTemplateInstance<T>() where T : BannerItemTemplateAbstract, new()
        {
            // The key is the short type name, so two template types with the same name in
            // different namespaces would share one entry.
            var name = typeof(T).Name;

            if (instances.TryGetValue(name, out var instance))
            {
                return instance;
            }

            var template = new T();
            // When two callers miss at once, TryAdd stores only the first control, while the other
            // caller still returns the instance it created.
            instances.TryAdd(name, template);

            return template;
        }

        public DataTemplate DataTemplate => this.FindFrameworkElementResource<DataTemplate>("BannerItemTemplate")!.Data;
    }
}
