/*
 * Shared-content SIP layout: the constructor hands the view type to ShareContentLocator once the
 * XAML exists, and the locator is initialized on first load after the base has reported the
 * meeting view.
 */
using DranoNex;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.RenderElements;

namespace RoomsHost.Views.Sip
{
    public partial class SipShareContent
    {
        public SipShareContent(ESipVideoViewType sipVideoViewType, ViewType viewType)
            : base(sipVideoViewType, viewType)
        {
            InitializeComponent();

            ShareContentLocator.ViewName = ViewName;
        }

        protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
        {
            base.OnViewFirstLoaded(logTransInfo);
            this.ShareContentLocator?.Initialize(logTransInfo);
        }
    }
}
