using DranoNex;
using System.ComponentModel;
using System.Collections.Generic;

namespace DranoNex
{
    /// <summary>
    /// Members are only declared here, so behaviour such as event timing and sink ownership rests
    /// with each implementation; the interface only fixes the shapes.
    /// </summary>
    public partial interface IAnnotationsController : INotifyPropertyChanged, ViewModels.IViewModel, IAnnotationsControllerNative
    {
        /// <summary>
        /// Redeclaring PropertyChanged here hides the member inherited from INotifyPropertyChanged,
        /// so implementers may need an explicit implementation for each.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        public delegate void OnAnnotationsReloadDelegate();
        public event OnAnnotationsReloadDelegate? OnAnnotationsReload;

        public delegate void OnAnnotationsNewdataDelegate();
        public event OnAnnotationsNewdataDelegate? OnAnnotationsNewdata;

        /// <summary>
        /// The tag is a long, the same type as the entries passed to removeAnnotationData, so one
        /// tag can both invalidate and remove a single annotation.
        /// </summary>
        public delegate void OnAnnotationsInvalidateDelegate(long tag, float animationInterval);
        public event OnAnnotationsInvalidateDelegate? OnAnnotationsInvalidate;

        public delegate void OnAnnotationsChangeDelegate();
        public event OnAnnotationsChangeDelegate? OnAnnotationsChange;

        /// <summary>
        /// Initialize the annotation model
        /// </summary>
        void init();

        /// <summary>
        /// 根据需要清理资源
        /// </summary>
        void clean();

        /// <summary>
        /// Add a sink for change event handler.
        /// </summary>
        /// <param name="sink">The sink to be added.</param>
        void addSink(IAnnotationsControllerSink sink);

        /// <summary>
        /// Remove a sink for change event handler.
        /// </summary>
        /// <param name="sink">The sink to be removed.</param>
        void removeSink(IAnnotationsControllerSink sink);

        /// <summary>
        /// Return the annotations view model
        /// </summary>
        /// <returns></returns>
        IAnnotationsViewModel getAnnotationsModel();

        /// <summary>
        /// remove one or all annotation data
        /// </summary>
        /// <param name="tags">array length=0, remove all annotatoin data</param>
        void removeAnnotationData(List<long> tags);
    };
}
