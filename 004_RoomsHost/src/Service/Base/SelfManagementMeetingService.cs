/*
 * Reference-counts the view models that share one controller instance. The first registration
 * creates a fresh controller and runs OnBeforeViewModelInit, initialize and OnAfterViewModelInit
 * in that order. The removal that empties the list runs OnBeforeViewModelClean and then clean.
 * Registering a view model that is already present, or removing one that is absent, is ignored, so
 * the hooks fire once per empty-to-non-empty cycle.
 */
namespace RoomsHost.Service.Base
{
    using System.Collections.Generic;
    using RoomsHost.Utils.Logger;
    using RoomsHost.ViewModels;
    using RoomsHost.Common.Interfaces;

    /// <summary>
    /// class Self Management Meeting Service.
    /// </summary>
    public abstract class SelfManagementMeetingService<TViewModelConroller, TUIViewModel> : MeetingServiceBase<TViewModelConroller> where TViewModelConroller : class, IUIController, new() where TUIViewModel : ViewModelBase, new()
    {
        /// <summary>
        /// ViewModelService.
        /// </summary>
        public TViewModelConroller ViewModelService { get; private set; } = new TViewModelConroller();

        /// <summary>
        /// Registered view models.
        /// </summary>
        private List<TUIViewModel> controlViewModelList = new List<TUIViewModel>();

        /// <summary>
        /// OnBeforeViewModelInit.
        /// </summary>
        /// <param name="logTransInfo">logTransInfo.</param>
        protected abstract void OnBeforeViewModelInit(LogTransInfo logTransInfo);

        /// <summary>
        /// OnAfterViewModelInit.
        /// </summary>
        /// <param name="logTransInfo">logTransInfo.</param>
        protected abstract void OnAfterViewModelInit(LogTransInfo logTransInfo);

        /// <summary>
        /// OnBeforeViewModelClean.
        /// </summary>
        /// <param name="logTransInfo">logTransInfo.</param>
        protected abstract void OnBeforeViewModelClean(LogTransInfo logTransInfo);

        /// <summary>
        /// The business logic that initializes this instance, 
        /// overridden in concreate module. This may get called multiple times.
        /// </summary>
        /// <param name="logTransInfo">Log Trans Info object.</param>
        protected override void OnInit(LogTransInfo logTransInfo)
        {
        }

        /// <summary>
        /// The business logic that cleans this instance, 
        /// overridden in concreate module. This may get called multiple times.
        /// </summary>
        /// <param name="logTransInfo">Log Trans Info object.</param>
        protected override void OnClean(LogTransInfo logTransInfo)
        {
        }

        /// <summary>
        /// Duplicate registrations are found by the view model's Equals and return early, so no
        /// view model is counted twice. An empty list means the controller is replaced by a new
        /// instance, so the one created at construction, or one cleaned earlier, is not reused.
        /// Callers still holding the old ViewModelService reference keep that stale object.
        /// </summary>
        public void RegiestViewModel(LogTransInfo logTransInfo, TUIViewModel viewModel)
        {
            LogTransInfo jointransInfo = new LogTransInfo(logTransInfo);
            this.LogInfo($"Start,controlViewModelList={this.controlViewModelList.Count},Source={viewModel.KeyWord}", jointransInfo);
            if (this.controlViewModelList.Contains(viewModel))
            {
                this.LogInfo($"Return,Already exist list,Source={viewModel.KeyWord}", jointransInfo);
                return;
            }

            if (this.controlViewModelList.Count == 0)
            {
                this.ViewModelService = new TViewModelConroller();
                this.LogInfo("new ViewModelService  Success", jointransInfo);
                this.OnBeforeViewModelInit(jointransInfo);
                this.LogInfo("BeforeViewModelInit Success", jointransInfo);
                // OnBeforeViewModelInit runs on the new, uninitialized controller, while
                // OnAfterViewModelInit sees it after initialize.
                this.ViewModelService.initialize();
                this.LogInfo("ViewModelService initialize Success", jointransInfo);
                this.OnAfterViewModelInit(jointransInfo);
                this.LogInfo("AfterOnInit Success", jointransInfo);
            }

            // The view model is added only after setup. If setup throws, the list stays empty and
            // the next registration runs the whole setup again.
            this.controlViewModelList.Add(viewModel);
            this.LogInfo($"End,controlViewModelList={this.controlViewModelList.Count},Source={viewModel.KeyWord}", jointransInfo);
        }

        /// <summary>
        /// Removing an unregistered view model does nothing. Only the removal that empties the list
        /// triggers cleanup. ViewModelService still points at the cleaned controller until the next
        /// first registration replaces it.
        /// </summary>
        public void RemoveViewModel(LogTransInfo logTransInfo, TUIViewModel viewModel)
        {
            LogTransInfo jointransInfo = new LogTransInfo(logTransInfo);
            this.LogInfo($"Start,controlViewModelList={this.controlViewModelList.Count},Source={viewModel.KeyWord}", jointransInfo);
            if (!this.controlViewModelList.Contains(viewModel))
            {
                this.LogInfo($"Return,not in list,Source={viewModel.KeyWord}", jointransInfo);
                return;
            }

            this.controlViewModelList.Remove(viewModel);
            if (this.controlViewModelList.Count == 0)
            {
                // The hook runs before clean, while the controller has not yet been cleaned.
                this.OnBeforeViewModelClean(jointransInfo);
                this.LogInfo("BeforeViewModelInit Success", jointransInfo);
                this.ViewModelService.clean();
            }

            this.LogInfo($"End,controlViewModelList={this.controlViewModelList.Count},Source={viewModel.KeyWord}", jointransInfo);
        }

    }
}
