/*
 * Reference-counts the UI view models that share one controller. The first registered view model
 * causes a fresh controller to be created and initialized between the two init hooks. Removing the
 * last one runs the clean hook and then cleans the controller. Registering the same view model
 * twice, or removing an unknown one, only logs and returns. The base OnInit and OnClean do
 * nothing, and derived services supply the three abstract hooks.
 */
using RoomsHost.Common.Interfaces;
using RoomsHost.Common.Models;
using RoomsHost.Service.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RoomsHost.Utils.Base
{
    /// <summary>
    /// 管理对应的ViewModel的服务
    /// </summary>
    public abstract class SelfManagementService<TViewModelConroller, TUIViewModel> : ServiceBase
        where TViewModelConroller : class, IUIController, new()
        where TUIViewModel : ViewModelBase, new()
    {
        /// <summary>
        /// Starts as an uninitialized instance. Each change from zero to one registered view model
        /// replaces it before initialize runs, and after a clean it keeps the cleaned instance
        /// until the next first registration.
        /// </summary>
        public TViewModelConroller ViewModelService { get; private set; } = new TViewModelConroller();

        /// <summary>
        /// Membership uses Equals. For example, registering A and then B and removing A leaves a
        /// count of 1 with no clean; removing B then triggers the clean.
        /// </summary>
        private List<TUIViewModel> controlViewModelList = new List<TUIViewModel>();

        protected abstract void OnBeforeViewModelInit(LogTransInfo logTransInfo);
        protected abstract void OnAfterViewModelInit(LogTransInfo logTransInfo);

        protected abstract void OnBeforeViewModelClean(LogTransInfo logTransInfo);

        protected override void OnInit(LogTransInfo logTransInfo)
        {
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
        }

        /// <summary>
        /// 注册controlVM
        /// 第一个注册时创建并初始化ViewModelService
        /// </summary>
        public void RegiestViewModel(LogTransInfo logTransInfo, TUIViewModel viewModel)
        {
            LogTransInfo currentLogTransInfo = new LogTransInfo(logTransInfo);

            LogInfo($"Start,controlViewModelList={controlViewModelList.Count},Source={viewModel.KeyWord}",currentLogTransInfo);

            if (controlViewModelList.Contains(viewModel))
            {
                LogInfo($"Return,Already exist list,Source={viewModel.KeyWord}",currentLogTransInfo);
                return;
            }

            // A count of 0 means this is the first registration since construction or since the
            // last clean, so the controller is set up before the view model is added.
            if (controlViewModelList.Count == 0)
            {
                ViewModelService = new TViewModelConroller();
                LogInfo($"new ViewModelService  Success", currentLogTransInfo);

                OnBeforeViewModelInit(currentLogTransInfo);
                LogInfo($"BeforeViewModelInit Success", currentLogTransInfo);

                //执行了Init逻辑化处理了
                ViewModelService.initialize();
                LogInfo($"ViewModelService initialize Success", currentLogTransInfo);

                OnAfterViewModelInit(currentLogTransInfo);
                LogInfo($"AfterOnInit Success", currentLogTransInfo);
            }

            // The add happens only after setup, so if a hook or initialize throws, the list stays
            // empty and the next registration retries the whole setup.
            controlViewModelList.Add(viewModel);
            LogInfo($"End,controlViewModelList={controlViewModelList.Count},Source={viewModel.KeyWord}", currentLogTransInfo);
        }

        public void RemoveViewModel(LogTransInfo logTransInfo, TUIViewModel viewModel)
        {
            LogTransInfo currentLogTransInfo = new LogTransInfo(logTransInfo);

            LogInfo($"Start,controlViewModelList={controlViewModelList.Count},Source={viewModel.KeyWord}", currentLogTransInfo);

            if (!controlViewModelList.Contains(viewModel))
            {
                LogInfo($"Return,not in list,Source={viewModel.KeyWord}",currentLogTransInfo);
                return;
            }

            // The view model is removed first so the count reflects only the remaining ones. The
            // clean hook then runs while ViewModelService still refers to the controller about to
            // be cleaned.
            controlViewModelList.Remove(viewModel);
            if (controlViewModelList.Count == 0)
            {
                OnBeforeViewModelClean(currentLogTransInfo);
                LogInfo($"BeforeViewModelInit Success", currentLogTransInfo);

                ViewModelService.clean();
            }

            LogInfo($"End,controlViewModelList={controlViewModelList.Count},Source={viewModel.KeyWord}", currentLogTransInfo);
        }
    }
}
