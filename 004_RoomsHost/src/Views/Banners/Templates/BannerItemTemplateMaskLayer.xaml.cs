namespace RoomsHost.Views.Banners.Templates
{
    public partial class BannerItemTemplateMaskLayer : BannerItemTemplateAbstract
    {
        public BannerItemTemplateMaskLayer()
        {
            InitializeComponent();
        }
    }
}
