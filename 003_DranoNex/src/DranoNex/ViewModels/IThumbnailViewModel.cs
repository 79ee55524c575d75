/*
 * Declares the COM-visible contract for a thumbnail view model. It exposes a view port, an icon
 * size and an icon position, each as a property, a getter and a change event. Visibility is
 * available through getIsVisible and OnIsVisibleUpdated, and setActiveCellSize and setDisplayId
 * pass layout context in.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DranoNex
{
    [Guid("7A9FEC53-9887-4EA2-BB6D-3893B1E6AFB0"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface IThumbnailViewModel : INotifyPropertyChanged, ViewModels.IViewModel, IThumbnailViewModelNative

    {
        new event PropertyChangedEventHandler PropertyChanged;

        IViewPortViewModel ThumbnailViewPort { get; }
        event OnThumbnailViewPortDelegate OnThumbnailViewPort;
        /// <summary>
        /// Size and Position use the EIconSize and EIconPosition enums, which the OnSize and
        /// OnPosition delegates also carry.
        /// </summary>
        EIconSize Size { get; }
        event OnSizeDelegate OnSize;
        EIconPosition Position { get; }
        event OnPositionDelegate OnPosition;
        event OnIsVisibleUpdatedDelegate OnIsVisibleUpdated;
        void init();
        void clean();
        void addSink(IThumbnailViewModelSink sink);
        void removeSink(IThumbnailViewModelSink sink);
        IViewPortViewModel getThumbnailViewPort();
        EIconSize getSize();
        EIconPosition getPosition();
        [return: MarshalAs(UnmanagedType.U1)]
        bool getIsVisible();
        /// <summary>
        /// Cell width and height are passed as doubles.
        /// </summary>
        void setActiveCellSize(double width, double height);
        void setDisplayId(string displayId);
        public delegate void OnThumbnailViewPortDelegate(IViewPortViewModel thumbnailViewPort);
        public delegate void OnSizeDelegate(EIconSize size);
        public delegate void OnPositionDelegate(EIconPosition position);
        public delegate void OnIsVisibleUpdatedDelegate([MarshalAs(UnmanagedType.U1)] bool isVisible);
    }
}
