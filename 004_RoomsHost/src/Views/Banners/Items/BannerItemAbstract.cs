/*
 * Defines the layered base classes for banner items. The root class is the contract providers use:
 * a DataTemplate plus Load from an entity. The template-generic layer ties an item to a cached
 * template UserControl and reads resources from it. The self-referencing layer reads the concrete
 * item type's match attribute. The color-text layer fills content blocks, automation id and
 * background brush during Load.
 */
using RoomsHost.Common.Models;
using RoomsHost.Utils.Extension;
using RoomsHost.Views.Banners.Templates;
using System.Reflection;
using System.Windows;
using System.Windows.Media;

namespace RoomsHost.Views.Banners.Items
{
    // BannerItemAbstract
    public abstract class BannerItemAbstract
    {
        public abstract DataTemplate DataTemplate { get; }

        public abstract void Load(BannerEntity beldavoEvent);
    }

    // BannerItemAbstract<TBannerItemTemplate>
    public abstract class BannerItemAbstract<TBannerItemTemplate> : BannerItemAbstract
        where TBannerItemTemplate : BannerItemTemplateAbstract, new()
    {
        /// <summary>
        /// Runs at construction, so the first item of a given template type creates that
        /// UserControl; later items reuse the cached control.
        /// </summary>
        private readonly BannerItemTemplateAbstract bannerItemTemplate = BannerItemTemplateAbstract.GetTemplateInstance<TBannerItemTemplate>();

        /// <summary>
        /// Looks up "BannerItemTemplate" in the shared control's resources on every read.
        /// </summary>
        public override DataTemplate DataTemplate => this.FindBannerResource<DataTemplate>("BannerItemTemplate")!;

        protected T? FindBannerResource<T>(object resourceKey) where T : class
        {
            return bannerItemTemplate.FindFrameworkElementResource<T>(resourceKey)!.Data;
        }
    }

    // BannerItemAbstract<TBannerItem, TBannerItemTemplate>
    public abstract class BannerItemAbstract<TBannerItem, TBannerItemTemplate> : BannerItemAbstract<TBannerItemTemplate>
        where TBannerItem : BannerItemAbstract<TBannerItem, TBannerItemTemplate>
        where TBannerItemTemplate : BannerItemTemplateAbstract, new()
    {
        /// <summary>
        /// Read from TBannerItem rather than the runtime type. Concrete items must carry the
        /// attribute, because Load dereferences it.
        /// </summary>
        protected BannerItemMatchAttribute Attribute { get; } =
            typeof(TBannerItem).GetCustomAttribute<BannerItemMatchAttribute>()!;
    }

    // BannerItemAbstractColorText<TBannerItem, TBannerItemTemplate>
    // TextAlignment   - emphasis text on right/left/center align
    public abstract class BannerItemAbstractColorText<TBannerItem, TBannerItemTemplate> : BannerItemAbstract<TBannerItem, TBannerItemTemplate>
        where TBannerItem : BannerItemAbstract<TBannerItem, TBannerItemTemplate>
        where TBannerItemTemplate : BannerItemTemplateAbstract, new()
    {
        /// <summary>
        /// Stays null until Load runs; the same holds for AutomationId and BackgroundBrush.
        /// </summary>
        public IEnumerable<BannerContentBlock> Blocks { get; private set; } = null!;
        public string AutomationId { get; private set; } = null!;

        public virtual TextAlignment TextAlignment => TextAlignment.Left;
        public SolidColorBrush? BackgroundBrush { get; private set; }

        public abstract BannerLevelEnum Level { get; }

        /// <summary>
        /// Fills Blocks from the attribute's map, then sets AutomationId from the entity name (name
        /// "X" gives "Banner_X"), then the brush.
        /// </summary>
        public override void Load(BannerEntity roomsUiEvent)
        {
            this.Blocks = this.Attribute.EventMap.GetContentBlocks(roomsUiEvent);

            this.AutomationId = "Banner_" + roomsUiEvent.Name;

            this.UpdateBackgroundBrush();
        }

        private void UpdateBackgroundBrush()
        {
            // Looks up the brush again from the shared template on every Load.
            BackgroundBrush = this.FindBannerResource<SolidColorBrush>("BannerBackgroundBrush");
        }
    }

    // BannerItemAbstractIconColorText<TBannerItem, TBannerItemTemplate>
    public abstract class BannerItemAbstractIconColorText<TBannerItem, TBannerItemTemplate> : BannerItemAbstractColorText<TBannerItem, TBannerItemTemplate>
        where TBannerItem : BannerItemAbstract<TBannerItem, TBannerItemTemplate>
        where TBannerItemTemplate : BannerItemTemplateAbstract, new()
    {
        public abstract ImageSource SvgImageSource { get; }
    }
}
