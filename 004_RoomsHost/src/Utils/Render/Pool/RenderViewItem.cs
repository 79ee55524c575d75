/*
 * A pool entry that pairs a VideoRenderControl and a ViewPortView sharing one IndexId on the owner
 * layer form. OnInit creates both and adds the render control to the form. OnApply,
 * UpdateViewModel and OnFree always act on the render control, and touch the ViewPortView only
 * when the config sets UseViewPortView. OnClean tears both down and disposes the render control.
 */
using RoomsHost.Common.Models;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.Layers;
using RoomsHost.Utils.Render.VideoViewPorts;
using RoomsHost.UserControls;

namespace RoomsHost.Utils.Render.Pool
{
    public class RenderViewItem : UserControlItemEntity<VideoRenderLayerForm, RenderViewApplyConfig>
    {
        public VideoRenderControl RenderControl { get; private set; }
        public ViewPortView ViewPortView { get; private set; }
        public override string KeyWord
        {
            get
            {
                // Shows -1 and false when InitOwner is null.
                return $"{TypeName}<{HashCode}>" +
        $"({InitOwner?.DisplayIndex ?? (-1)}_{InitOwner?.IsPrimaryWindow ?? false}_{IndexId})";
            }
        }
        protected override void OnInit(LogTransInfo transToken)
        {
            RenderControl = new VideoRenderControl(InitOwner, IndexId);
            ViewPortView = new ViewPortView { IndexId = IndexId };
            RenderControl.Init(transToken);
        }
        protected override void OnApply(LogTransInfo transToken)
        {
            RenderControl.Apply(transToken, ApplyConfig);
            if (!ApplyConfig.UseViewPortView)
            {
                LogInfo($"skip ViewPortView Apply, IndexId:{IndexId}", transToken);
                return;
            }
            ViewPortView.Apply(transToken, ApplyConfig);
        }
        public void UpdateViewModel(LogTransInfo transToken, IViewModelInteroper? viewModel)
        {
            ApplyConfig.SetViewModel(viewModel);
            // Reads the value back from ApplyConfig, so the render control and the config always
            // hold the same model.
            RenderControl.ViewModel = ApplyConfig.ViewModel;
            if (!ApplyConfig.UseViewPortView)
            {
                LogInfo($"skip ViewPortView UpdateViewModel, IndexId:{IndexId}", transToken);
                return;
            }
            ViewPortView.DataContext = ApplyConfig.ViewModel;
        }
        protected override void OnFree(LogTransInfo transToken)
        {
            RenderControl.Free(transToken);
            if (!ApplyConfig.UseViewPortView)
            {
                LogInfo($"skip ViewPortView Free, IndexId:{IndexId}", transToken);
                return;
            }
            ViewPortView.Free(transToken);
        }
        protected override void OnClean(LogTransInfo transToken)
        {
            // A null config counts as not using the ViewPortView, and the view is freed only when
            // it still has an owner panel.
            if(ApplyConfig?.UseViewPortView ?? false)
            {
                if (ViewPortView?.OwnerPanel != null)
                {
                    ViewPortView.Free(transToken);
                }
            }
            RenderControl.Clean(transToken);
            // Clean only detaches the control from the form, so Dispose is needed to release it.
            RenderControl.Dispose();
        }
    }
}
