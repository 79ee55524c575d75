/*
 * Looks up WPF resources by key, from the running application or from a given element, and returns
 * them typed. Most public getters use an enum member's name from ToString as the resource key.
 * They go through FindClassResource for reference types or FindStructResource for value types, and
 * both return null or default instead of throwing when a key is missing. The CommonResult-based
 * lookups instead log each outcome and throw when allowFail is false. Test walks each key enum and
 * reports the names that do not resolve to the expected type.
 */
using RoomsHost.Common.Theme;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Enums = RoomsHost.Common.Enums;
using Theme = RoomsHost.Common.Theme;

namespace RoomsHost.Utils.Extension
{
    public class ResourceUtil
    {
        private static CommonResult<T> FindApplicationResource<T>(string key, bool allowFail) where T : class
        {
            string _keyword = $"key={key},allowFail={allowFail}";

            try
            {
                // Without a current Application, resr stays null and reaches the success
                // constructor as null data, which throws there unless allowFail is true.
                object? resr = Application.Current?.FindResource(key);
                object? _target = null;
                if (resr != null)
                {
                    // A resource that exists with another type makes this cast throw
                    // InvalidCastException, which is not caught here.
                    _target = (T)resr;
                }
                return new CommonResult<T>(_keyword, allowFail, _target as T);
            }
            catch (System.Windows.ResourceReferenceKeyNotFoundException exception)
            {
                return new CommonResult<T>(_keyword, allowFail, exception, FileFailType.ResourceReferenceKeyNotFound);
            }
        }

        /// <summary>
        /// allowFail defaults to false, so a missing key makes the CommonResult constructor log an
        /// error and throw.
        /// </summary>
        public static CommonResult<T> FindFrameworkElementResource<T>(FrameworkElement frameworkElement, object key, bool allowFail = false) where T : class
        {
            string _keyword = $"key={key},allowFail={allowFail}";

            try
            {
                T _target = (T)frameworkElement.FindResource(key);
                return new CommonResult<T>(_keyword, allowFail, _target);
            }
            catch (System.Windows.ResourceReferenceKeyNotFoundException exception)
            {
                return new CommonResult<T>(_keyword, allowFail, exception, FileFailType.ResourceReferenceKeyNotFound);
            }
            catch (System.ArgumentNullException exception)
            {
                return new CommonResult<T>(_keyword, allowFail, exception, FileFailType.ArgumentNull);
            }
        }

        private static T? FindClassResource<T>(string key) where T : class
        {
            // The type pattern yields null both for a missing key and for a resource of another
            // type.
            if (Application.Current?.TryFindResource(key) is T _resource)
            {
                return _resource;
            }
            return null;
        }

        private static T FindStructResource<T>(string key) where T : struct
        {
            object? _resource = Application.Current?.TryFindResource(key);
            if (_resource != null)
            {
                // Unboxing throws InvalidCastException if the stored value is not exactly T.
                return (T)_resource;
            }
            // A missing key gives default(T): 0 for double, or a Color whose four channels are all
            // 0.
            return default(T);
        }

        public static SolidColorBrush? GetSolidColorBrushResource(Enums.SolidColorBrushResourceKey key)
        {
            return FindClassResource<SolidColorBrush>(key.ToString());
        }
        public static System.Windows.Media.Color GetColorResource(SpringColorKey key)
        {
            return FindStructResource<System.Windows.Media.Color>(key.ToString());
        }

        public static SolidColorBrush? GetSolidColorBrushResource(SpringBrushKey key)
        {
            return FindClassResource<SolidColorBrush>(key.ToString());
        }

        public static DrawingImage? GetDrawingImageResource(Enums.DrawingImageResourceKey key)
        {
            // The None member short-circuits to null without a lookup.
            if (key == Enums.DrawingImageResourceKey.None)
            {
                return null;
            }
            return FindClassResource<DrawingImage>(key.ToString());
        }

        public static BitmapImage? GetBitmapImageResource(Enums.BitmapImageResourceKey key)
        {
            if (key == Enums.BitmapImageResourceKey.None)
            {
                return null;
            }
            return FindClassResource<BitmapImage>(key.ToString());
        }

        public static double GetDoubleValueResource(Enums.DoubleResourceKey key)
        {
            return FindStructResource<double>(key.ToString());
        }

        public static ImageSource? GetImageSourceResource(string key)
        {
            // ToString on a string returns that same string, so the key is used exactly as given.
            return FindClassResource<ImageSource>(key.ToString());
        }

        public static Style? GetStyleResource(Enums.StyleResourceKey key)
        {
            return FindClassResource<Style>(key.ToString());
        }

        public static System.Windows.Media.FontFamily? GetFontFamilyResource(Enums.FontFamilyResourceKey key)
        {
            System.Windows.Media.FontFamily? resource = FindClassResource<System.Windows.Media.FontFamily>(key.ToString());

            if (resource == null)
            {
                // When the font is not found, the lookup falls back to the system message font so
                // callers still get a family to use.
                resource = System.Windows.SystemFonts.MessageFontFamily;
            }
            return resource;
        }


        public static string Test()
        {
            StringBuilder _sb = new StringBuilder();
            Test<Enums.SolidColorBrushResourceKey, SolidColorBrush>(ref _sb);
            Test<Enums.DrawingImageResourceKey, DrawingImage>(ref _sb);
            Test<Enums.BitmapImageResourceKey, BitmapImage>(ref _sb);
            Test<Enums.DoubleResourceKey, double>(ref _sb);
            Test<Enums.StyleResourceKey, Style>(ref _sb);
            Test<Enums.FontFamilyResourceKey, System.Windows.Media.FontFamily>(ref _sb);
            Test<Ixvalin.ESpringColorKey, System.Windows.Media.Color>(ref _sb);
            _sb.ToString();
            return _sb.ToString();
        }

        private static void Test<TEnum, TType>(ref StringBuilder stringBuilder)
        {
            int _count = 0;
            StringBuilder _sb = new StringBuilder();

            // Enum.GetValues throws ArgumentException if TEnum is not an enum type.
            foreach (TEnum key in Enum.GetValues(typeof(TEnum)))
            {
                string? value = key.ToString();
                // Any key whose name matches SolidColorBrushResourceKey.None's name is skipped and
                // not counted, whatever enum it belongs to.
                if (value.Equals(Enums.SolidColorBrushResourceKey.None.ToString()))
                {
                    continue;
                }

                object? resource = Application.Current?.TryFindResource(value);
                _count++;
                // Only mismatches are recorded. Example: keys None, A and B with B missing produce
                // "Total=2" for that enum, followed by "Error:B".
                if (resource is TType result)
                {

                }
                else
                {
                    _sb.AppendLine($"Error:{key}");
                }
            }
            stringBuilder.AppendLine($"{(typeof(TEnum))} Total={_count}");
            if (_sb.Length > 0)
            {
                stringBuilder.AppendLine(_sb.ToString());
            }
        }

    }


}
