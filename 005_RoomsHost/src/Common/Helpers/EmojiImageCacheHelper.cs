using System.Collections.Concurrent;
using System.Globalization;
using System.Windows.Media;

namespace RoomsHost.Common.Helpers
{
    /// <summary>
    /// Draws an emoji given by its code points ("1F44D", "1F44D-1F3FB") with the system emoji
    /// font and keeps each drawing for reuse.
    /// </summary>
    public static class EmojiImageCacheHelper
    {
        private const double EmojiFontSize = 64;
        private static readonly Typeface EmojiTypeface = new Typeface("Segoe UI Emoji");
        /// <summary>
        /// Keys ignore case, so "1f44d" and "1F44D" share one drawing.
        /// </summary>
        private static readonly ConcurrentDictionary<string, DrawingImage> _cache = new ConcurrentDictionary<string, DrawingImage>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Null when the code is not a list of hex code points.
        /// </summary>
        public static DrawingImage GetEmojiImage(string emojiCode)
        {
            if (string.IsNullOrWhiteSpace(emojiCode))
            {
                return null;
            }
            // A code that fails to parse is never cached, so it is parsed again on every call.
            if (_cache.TryGetValue(emojiCode, out var image))
            {
                return image;
            }
            var text = ToEmojiText(emojiCode);
            if (text == null)
            {
                return null;
            }
            var formattedText = new FormattedText(text, CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                EmojiTypeface, EmojiFontSize, Brushes.Black, 1.0);
            var drawing = new DrawingGroup();
            using (var context = drawing.Open())
            {
                context.DrawText(formattedText, new Point(0, 0));
            }
            image = new DrawingImage(drawing);
            // Frozen so the shared image can be used from any thread and can't be changed by one
            // user.
            image.Freeze();
            // If two threads miss at once, both draw. GetOrAdd keeps whichever was stored first,
            // and both callers get that one.
            return _cache.GetOrAdd(emojiCode, image);
        }

        public static void ClearCache() => _cache.Clear();

        private static string ToEmojiText(string emojiCode)
        {
            var builder = new System.Text.StringBuilder();
            // "1F44D-1F3FB", "1F44D_1F3FB" and "1F44D 1F3FB" parse alike. Empty parts from doubled
            // separators are skipped.
            foreach (var part in emojiCode.Split(new[] { '-', '_', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Surrogate values and values above U+10FFFF are refused, since ConvertFromUtf32
                // throws on them.
                if (!int.TryParse(part, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var codePoint)
                    || codePoint > 0x10FFFF || (codePoint >= 0xD800 && codePoint <= 0xDFFF))
                {
                    return null;
                }
                builder.Append(char.ConvertFromUtf32(codePoint));
            }
            // A code of separators only, such as "-", yields no parts and gives null.
            return builder.Length == 0 ? null : builder.ToString();
        }
    }
}
