namespace RoomsHost.Views.Banners.Templates
{
    public partial class BannerItemTemplateMaskBannerLayer : BannerItemTemplateAbstract
    {
        public BannerItemTemplateMaskBannerLayer()
        {
            InitializeComponent();
        }
    }
}
