/*
 * Debug window that lists lifecycle monitors from RoomsLifecycleDebugManager sorted by class name,
 * and offers buttons to force a garbage collection, show state history and system information, and
 * count image resources. A search box passes its text to RoomsLifecycleTitleColorConverter, which
 * paints matching text red. Reload rebuilds the DataContext and shows the time of each refresh.
 */
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Services;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Manager;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace RoomsHost.Views.DebugPanel
{
    /// <summary>
    /// RoomsLifecycleMangerWindow.xaml 的交互逻辑
    /// </summary>
    public partial class RoomsLifecycleMangerWindow : RoomsBaseWindow
    {
        public RoomsLifecycleMangerWindow()
        {
            InitializeComponent();
            Reload();
        }

        private void Reload()
        {
            ReloadRoomsLifecycleObservableCollection();
            DescTextBlock.Text = $"Reload Success!--{DateTimeUtil.GetNowShortLocalTimeStamp()}";
        }

        /// <summary>
        /// Sizes are whole MB by integer division, so 1,572,864 bytes shows as 1. Collecting twice
        /// with finalizer waits lets objects released by finalizers in the first pass be reclaimed
        /// in the second; GetTotalMemory(true) also collects before reading.
        /// </summary>
        private void gcButton_Click(object sender, RoutedEventArgs e)
        {
            var beforeCollectProcessMemory = Process.GetCurrentProcess().PrivateMemorySize64 / 1024 / 1024;
            var beforeCollectManagedMemory = GC.GetTotalMemory(false) / 1024 / 1024;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            var afterCollectManagedMemory = GC.GetTotalMemory(true) / 1024 / 1024;
            var afterCollectProcessMemory = Process.GetCurrentProcess().PrivateMemorySize64 / 1024 / 1024;

            var tipMessage = $"PrivateMemorySize:{beforeCollectProcessMemory:N0}MB---->{afterCollectProcessMemory:N0}MB\n" +
                $"ManagedMemorySize:{beforeCollectManagedMemory:N0}MB---->{afterCollectManagedMemory:N0}MB";
            MessageBox.Show(tipMessage, "GC Collect Finished");

            // Rebuilds the list after the collection so it shows the monitors as they stand now.
            Reload();//reload monitor
        }

        private void ReloadRoomsLifecycleObservableCollection()
        {
            // A new collection each time, so the view rebinds and every title is converted again
            // with the current keyword.
            DataContext = new ObservableCollection<RoomsLifecycleDebugMonitor>(RoomsLifecycleDebugManager.RoomsLifecycleMonitors.OrderBy(x => x.ClassName));
        }

        private void roomsStateButton_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show(CommonServiceCenter.RoomsStateService.GetHistoryLog());
        }

        private void Reload_Click(object sender, RoutedEventArgs e)
        {
            Reload();
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The converter instance comes from the window resources; changing its KeyWord does
            // not refresh bindings already evaluated, which pick up the keyword only when
            // converted again, for example after Reload.
            var roomsLifecycleTitleColorConverter = Resources["RoomsLifecycleTitleColorConverter"] as RoomsLifecycleTitleColorConverter;
            var text = (sender as TextBox)?.Text ?? string.Empty;
            roomsLifecycleTitleColorConverter!.KeyWord = text;
        }

        private void SystemInfo_Click(object sender, RoutedEventArgs e)
        {

            var propertyInfo = new StringBuilder();
            foreach (var info in ProscessHelper.CollectSystemInfo())
            {
                propertyInfo.AppendLine(info);
            }
            MessageBox.Show(propertyInfo.ToString());
        }

        private void roomsCheckAllSvg_Click(object sender, RoutedEventArgs e)
        {
            var sw = Stopwatch.StartNew();

            int imageSourceCount = 0, resourceCount = 0, xamlImageCount = 0, bitmapImageCount = 0;
            // Only keys of top-level merged dictionaries are counted; resources declared directly
            // on the application or in nested merged dictionaries are not visited. Looking each
            // key up loads its value, so the measured time includes resource loading.
            foreach (var mergedDictionary in Application.Current.Resources.MergedDictionaries)
            {
                foreach (var item in mergedDictionary.Keys)
                {
                    resourceCount += 1;
                    if (Application.Current.FindResource(item) is ImageSource imageSource)
                    {
                        imageSourceCount += 1;

                        if (imageSource is DrawingImage drawingImage)
                        {
                            // A DrawingImage counts as XAML only when GetXamlSource returns a
                            // non-empty string.
                            if (!string.IsNullOrEmpty(drawingImage.GetXamlSource()))
                            {
                                xamlImageCount += 1;
                            }
                        }
                        else if (imageSource is BitmapImage bitmapImage)
                        {
                            bitmapImageCount += 1;
                        }
                    }
                }
            }

            // The stopwatch is still running here, so the reported cost includes this call.
            var result = Utils.Extension.ResourceUtil.Test();
            sw.Stop();
            MessageBox.Show("DrawingImage\n" +
                $"ResourceCount={resourceCount}\n" +
                $"ImageSourceCount={imageSourceCount}\n" +
                $"BitmapImageCount={bitmapImageCount}\n" +
                $"XamlImageCount={xamlImageCount}\n" +
                $"load cost={sw.ElapsedMilliseconds}ms\n" + result);
        }
    }

    /// <summary>
    /// RoomsLifecycleTitleColorConverter
    /// </summary>
    public class RoomsLifecycleTitleColorConverter : IValueConverter
    {
        SolidColorBrush _black = new SolidColorBrush(Colors.Black);
        SolidColorBrush _red = new SolidColorBrush(Colors.Red);
        public string KeyWord { get; set; } = string.Empty;
        /// <summary>
        /// Red when the string contains KeyWord, ignoring case under the current culture; black for
        /// non-string values, an empty KeyWord or no match. With KeyWord "room", "RoomsState" is
        /// red.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string text && !string.IsNullOrEmpty(KeyWord))
            {
                if (text.Contains(KeyWord, StringComparison.CurrentCultureIgnoreCase) == true)
                {
                    return _red;
                }
                return _black;
            }
            return _black;
        }

        /// <summary>
        /// Conversion is one-way only.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
