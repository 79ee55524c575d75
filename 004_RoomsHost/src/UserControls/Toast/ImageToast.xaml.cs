/*
 * Builds a toast that shows an icon and localized text, and can run a callback once after a delay.
 * A private view model picks an icon resource key from the image type, ties its Text to the
 * localization key and becomes the DataContext. The control then points its image at that resource
 * key. With the delayed constructor a dispatcher timer holding the action is created; OnInitialize
 * starts it if it still exists, and OnClean stops and drops it so the action cannot run after
 * cleanup.
 */
using RoomsHost.Common.Managers;
using RoomsHost.I18N;
using RoomsHost.UserControls.Base;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels;
using RoomsHost.Views.Bases;
using System;
using System.Diagnostics.Tracing;
using System.Drawing.Text;
using System.Windows;
using System.Windows.Threading;

namespace RoomsHost.UserControls.Toast
{
    /// <summary>
    /// 一个带图片的Toast
    /// </summary>
    public partial class ImageToast : RoomsUserControl
    {
        private ImageToastViewModel _imageToastViewModel;
        /// <summary>
        /// Null unless the delayed constructor was used; it is also set back to null once the tick
        /// has run or OnClean has discarded it.
        /// </summary>
        private DispatcherTimer? dispatcherTimer;

        public ImageToast(ToastImageType toastImageType, I18NKeys i18NKey)
        {
            // The view model must exist before the image's resource reference is set below,
            // because that reference reads the view model's icon key.
            InitViewModel(toastImageType, i18NKey);
            InitializeComponent();
            // A resource reference looks the key up in the resource dictionaries, like a
            // DynamicResource, so the image follows resource changes instead of holding a fixed
            // image.
            IconImage.SetResourceReference(System.Windows.Controls.Image.SourceProperty, _imageToastViewModel.IconImageSource);
        }
        // interval:延时时间（ms）
        public ImageToast(ToastImageType toastImageType, I18NKeys i18NKey, int interval, Action action) :
            this(toastImageType, i18NKey)
        {
            // The chained constructor has already built the view model and icon; only the timer
            // and its action are added here.
            InitTimerAction(interval, action);
        }

        private void InitViewModel(ToastImageType toastImageType, I18NKeys i18NKey)
        {
            this._imageToastViewModel = new ImageToastViewModel(toastImageType, i18NKey);
            this.DataContext = _imageToastViewModel;
        }

        // interval:延时时间（ms）
        private void InitTimerAction(int intervalMilliseconds, Action? action)
        {
            dispatcherTimer = new DispatcherTimer(TimeSpan.FromMilliseconds(intervalMilliseconds),
                                       DispatcherPriority.Send,
                                       (s, e) =>
                                       {
                                           // A null field means the tick already ran or OnClean
                                           // discarded the timer, so returning here keeps the
                                           // action to at most one run.
                                           if (dispatcherTimer == null)
                                               return;
                                           dispatcherTimer?.Stop();
                                           // Clearing the field makes any later tick, OnInitialize
                                           // and OnClean skip the timer.
                                           dispatcherTimer = null;

                                           Log.Instance.Info(KeyWord + ",RunAction," + action?.Method.Name);

                                           action?.Invoke();
                                       },
                                       RoomsDispatcherManager.MainDispatcher.CurrentDispatcher);
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);

            // Only a toast built with a delay has a timer, and only one whose tick has not run yet
            // or that has not been cleaned.
            if (dispatcherTimer != null) dispatcherTimer.Start();
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            if (dispatcherTimer != null)
            {
                // Stopping before clearing prevents a pending tick; even if one still arrives, it
                // finds the field null and returns.
                dispatcherTimer.Stop();
                dispatcherTimer = null;
            }
            base.OnClean(logTransInfo);
        }

        private class ImageToastViewModel : ViewModelBase
        {
            private I18NKeys _i18NKeys;
            public string IconImageSource { get; private set; } = string.Empty;

            private string _text = string.Empty;

            public ImageToastViewModel(ToastImageType toastImageType, I18NKeys i18NKey)
            {
                // The nameof expressions yield member names such as "IconToastError", which are
                // used as resource keys; an image type not listed here leaves the key as an empty
                // string.
                switch (toastImageType)
                {
                    case ToastImageType.Error:
                        IconImageSource = nameof(RoomsHost.RoomsHostR.IconToastError);
                        break;
                    case ToastImageType.Success:
                        IconImageSource = nameof(RoomsHost.RoomsHostR.IconToastSuccess);
                        break;
                    case ToastImageType.Warning:
                        IconImageSource = nameof(RoomsHost.RoomsHostR.IconToastWarning);
                        break;
                    case ToastImageType.ThumbsUp:
                        IconImageSource = nameof(RoomsHost.RoomsHostR.IconToastThumbsup);
                        break;
                }

                this.I18NKey = i18NKey;
                // Set after I18NKey so the id includes the key, e.g. type Error with key K gives
                // "Toast_Error_K".
                this.AutomationId = $"Toast_{toastImageType}_{I18NKey}";
            }

            public string Text
            {
                get { return _text; }
                private set
                {
                    _text = value;
                    OnPropertyChanged(nameof(Text));
                }
            }
            public I18NKeys I18NKey
            {
                get { return _i18NKeys; }
                private set
                {
                    _i18NKeys = value;
                    // Text has no other writer in this class; this BindingExpression call, given
                    // this instance and the Text selector, is what links the key to the displayed
                    // text.
                    _i18NKeys.BindingExpression(this, x => x.Text);
                }
            }

            private string _automationId = string.Empty;
            public string AutomationId
            {
                get { return _automationId; }
                private set
                {
                    OnPropertyChanged(ref _automationId, value);
                }
            }
        }
    }
}
