namespace RoomsHost.Views.Banners.Templates
{
    public partial class BannerItemTemplateIconColorText : BannerItemTemplateAbstract
    {
        public BannerItemTemplateIconColorText()
        {
            InitializeComponent();
        }
    }
}
