namespace RoomsHost.Views.Banners.Templates
{
    public partial class BannerItemTemplateLoading : BannerItemTemplateAbstract
    {
        public BannerItemTemplateLoading()
        {
            InitializeComponent();
        }
    }
}
