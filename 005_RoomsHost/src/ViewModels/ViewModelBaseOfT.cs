/*
 * Adds a controller object to the view model lifecycle. The controller is created with the view
 * model, recreated on Init after a Clean, initialized and bound to the device id on Start, and
 * cleaned, disposed and cleared on Clean. The two-parameter form also hands a source object to the
 * controller through SetViewModelSource and keeps it for comparison until Clean clears it.
 * InitAndStart runs Init and then Start in one call.
 */
using RoomsHost.Common.Interfaces;
using RoomsHost.Utils.Logger;
using System;

namespace RoomsHost.ViewModels
{
    /// <summary>
    /// 比较可拓展的 ViewModel 基类
    /// 可 自由指定ViewController 类型
    /// </summary>
    public abstract class ViewModelBase<T> : ViewModelBase where T : class, IUIController, new()
    {
        /// <summary>
        /// Built by new T() at construction, not through CreateViewModelController. Only
        /// re-creation after Clean goes through the factory method.
        /// </summary>
        public T ViewModelController { get; private set; } = new T();

        /// <summary>
        /// 创建 ViewController 实例
        /// 默认是直接new 可重写此方法来返回创建出来的实例
        /// </summary>
        protected virtual T CreateViewModelController()
        {
            return new T();
        }

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            LogInfo("Start,[RoomsLifecycleMonitor],Create ViewModel", logTransInfo);

            //note 如果为空的话说明是这个对象被清理了 ReInit了 需要重新new一下 已让这个对象可用
            if (this.ViewModelController == null)
            {
                LogInfo("[RoomsLifecycleMonitor],this ViewModel was Cleaned,Now ReInit,So New One", logTransInfo);

                this.ViewModelController = CreateViewModelController();
            }

            LogInfo("End,[RoomsLifecycleMonitor],Create ViewModel", logTransInfo);
        }

        protected override void OnStarted(LogTransInfo logTransInfo)
        {
            base.OnStarted(logTransInfo);

            LogInfo("Start,[RoomsLifecycleMonitor],InitViewModel", logTransInfo);

            ViewModelController.initialize();

            // Binding happens both here and in OnBindDisplayInfo, so the controller ends up bound
            // whichever of Start and BindDisplayInfo runs first. If BindDisplayInfo runs first,
            // the controller is bound twice.
            if (!string.IsNullOrEmpty(this.DeviceId) && this.ViewModelController is IUIControllerBindDisplay display)
            {
                display.BindDisplayInfo(this.DeviceId);

                LogInfo("[RoomsLifecycleMonitor],Bind ViewModelController DeviceId ", logTransInfo);
            }

            LogInfo("End,[RoomsLifecycleMonitor],InitViewModel", logTransInfo);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            LogInfo("Start,[RoomsLifecycleMonitor],CleanViewModel", logTransInfo);

            ViewModelController.clean();

            LogInfo("Clean Success", logTransInfo);

            ViewModelController.Dispose();

            LogInfo("Dispose Success", logTransInfo);

            // Null marks the instance as cleaned, and OnInit checks for it to build a new
            // controller.
            ViewModelController = null;

            base.OnClean(logTransInfo);

            LogInfo("End,[RoomsLifecycleMonitor],CleanViewModel", logTransInfo);
        }

        protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
            LogInfo("Start,[RoomsLifecycleMonitor],OnBindDisplayInfo,deviceId=" + deviceId, logTransInfo);

            base.OnBindDisplayInfo(logTransInfo, deviceId);

            if (!string.IsNullOrEmpty(this.DeviceId) && this.ViewModelController is IUIControllerBindDisplay display)
            {
                display.BindDisplayInfo(this.DeviceId);

                LogInfo("[RoomsLifecycleMonitor],Bind ViewModelController DeviceId ", logTransInfo);
            }

            LogInfo("End,[RoomsLifecycleMonitor],OnBindDisplayInfo", logTransInfo);
        }
    }

    /// <summary>
    /// 比较可拓展的 ViewModel 基类
    /// 可 自由指定ViewController 类型
    /// </summary>
    public abstract class ViewModelBase<TUIViewModel, TViewModelInterface> : ViewModelBase<TUIViewModel> where TUIViewModel : class, IUIController<TViewModelInterface>, new() where TViewModelInterface : class
    {
        /// <summary>
        /// Taken once from the source's GetHashCode. It stays after Clean clears the source, so
        /// KeyWord keeps identifying the instance.
        /// </summary>
        public readonly int ViewModelSouceHashCode;

        private TViewModelInterface _viewModelSouce;

        public override string KeyWord
        {
            get
            {
                if (!string.IsNullOrEmpty(this.DeviceId))
                {
                    // Example: TypeName Bar, HashCode 7, source hash 99, display 1, not primary,
                    // give "Bar<7>-<99-1_False". Without a device id they give "Bar<7>-<99>".
                    return $"{this.TypeName}<{this.HashCode}>-<{ViewModelSouceHashCode}-{DisplayIndex}_{IsPrimaryWindow}";
                }

                return $"{this.TypeName}<{this.HashCode}>-<{ViewModelSouceHashCode}>";
            }
        }

        /// <summary>
        /// 默认构造函数
        /// 带参带值的构造函数 来满足一些必须要先有数据源的情况
        /// 直接初始化 只能保证传进来的参数有效 
        /// 所以不能在构造函数里面进行一些初始化的操作 比如 new 之类的
        /// 如果需要在构造函数时 进行一些初始化操作的话 请重写 OnSetViewModelSource 方法
        /// </summary>
        public ViewModelBase(TViewModelInterface viewModel)
        {
            _viewModelSouce = viewModel;
            ViewModelSouceHashCode = viewModel.GetHashCode();
            ViewModelController.SetViewModelSource(_viewModelSouce);

            // Runs before the constructor body of any class deriving from this one, so fields
            // those constructors assign still hold defaults here.
            OnSetViewModelSource(_viewModelSouce);
        }

        protected virtual void OnSetViewModelSource(TViewModelInterface viewModelSouce)
        {
        }

        /// <summary>
        /// 重写了 基类中这个方法返回 由它自己实际声明的泛型类型
        /// 这样的话 才能使用到自己拓展的方法 不然限制死了 只能使用泛型声明的方法
        /// 使用范型声明的话 可能本身已经经过了处理
        /// 经过处理后 继续访问属性之类的 会失败 主要看具体情况 已选的泛型类型没有就是不能使用
        /// </summary>
        protected override TUIViewModel CreateViewModelController()
        {
            var uIViewModel = new TUIViewModel();
            // The new controller receives the source the view model currently holds, and
            // OnSetViewModelSource runs again for it.
            uIViewModel.SetViewModelSource(_viewModelSouce);

            OnSetViewModelSource(_viewModelSouce);

            return uIViewModel;
        }

        /// <summary>
        /// Init is skipped when the view model is already inited, but Start always runs, so a
        /// second call initializes the controller again.
        /// </summary>
        public void InitAndStart(LogTransInfo logTransInfo)
        {
            LogInfo("Start,[RoomsLifecycleMonitor]", logTransInfo);

            //note 初始化
            Init(logTransInfo);
            //note 启动
            Start(logTransInfo);

            LogInfo("End,[RoomsLifecycleMonitor]", logTransInfo);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // Cleared before the base cleanup, so CheckViewModelSouceIsNull reports true
            // afterwards.
            _viewModelSouce = null;
            base.OnClean(logTransInfo);
        }

        public bool CompareViewModelSouce(TViewModelInterface uIViewModel)
        {
            // This is a reference comparison, since both sides are class-constrained, so an equal
            // but distinct object gives false.
            return this._viewModelSouce == uIViewModel;
        }

        public bool CheckViewModelSouceIsNull()
        {
            return this._viewModelSouce == null;
        }
    }


}
