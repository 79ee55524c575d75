using System.Windows;
using System.Windows.Media;

namespace RoomsHost.Views.Banners
{
    /// <summary>
    /// 横幅内容块, 如果横幅是本地国际化文本, 那么Id就是属性名称, 其他情况下都为空
    /// </summary>
    public class BannerContentBlock
    {
        /// <summary>
        /// 文本
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// 笔刷
        /// </summary>
        public Brush Brush { get; set; }

        /// <summary>
        /// 背景
        /// </summary>
        public Brush Background { get; set; }

        /// <summary>
        /// 粗细
        /// </summary>
        public FontWeight FontWeight { get; set; } = FontWeights.Normal;

        /// <summary>
        /// Identifier for UI automation, set per block by the content builder, e.g. "Banner_{name}"
        /// for plain text and "Banner_{name}_{index}" for parameters.
        /// </summary>
        public string AutomationId { get; set; }
    }
}
