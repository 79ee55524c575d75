/*
 * Holds the state a guide panel view binds to: title text and font, a primary and a secondary
 * button, and flags for visibility, full-screen layout, show animation and the touch-keyboard
 * icon. Each setter stores its value and raises a property-change notification so the bound view
 * refreshes. The constructor passes the TitleFont property to the regular I18N font through
 * BindingExpression. Button clicks are virtual, so derived panels can replace the default
 * behaviour. Callers report finished show and hide animations through the two Raise methods, which
 * fire the matching events.
 */
using System;
using RoomsHost.I18N;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.VirtualKeyboard;

namespace RoomsHost.ViewModels.Meeting
{
    public class GuidePanelViewModel : ViewModelBase
    {
        private string title;
        private string buttonText;

        /// <summary>
        /// Protected so derived panels can read or set the state directly; writing the field
        /// bypasses the change notification that the Visibility setter raises.
        /// </summary>
        protected bool visibility;
        private bool isFullScreen;
        private bool isShowAnimation;
        private bool isButtonVisibility;
        private I18NFontValue fontFamily;
        private bool _secondaryButtonVisibility;
        private string _secondaryButtonText;
        private bool isShowTouchKeyboardIcon;

        /// <summary>
        /// Shared button labels for callers that set ButtonText; nothing in this class reads them.
        /// </summary>
        public const string ButtonCancel = "CANCEL";
        public const string ButtonBack = "BACK";

        public event EventHandler OnShowAnimationCompleted;
        public event EventHandler OnHideAnimationCompleted;

        public GuidePanelViewModel()
        {
            I18NFonts.Regular.BindingExpression(this, vm => vm.TitleFont);
        }


        /// <summary>
        /// A size of 28 applies until a caller assigns TitleFontSize.
        /// </summary>
        private double titleFontSize = 28d;

        public I18NFontValue TitleFont
        {
            get { return fontFamily; }
            set
            {
                fontFamily = value;
                OnPropertyChanged(nameof(TitleFont));
            }
        }

        public double TitleFontSize
        {
            get { return titleFontSize; }
            set
            {
                titleFontSize = value;
                OnPropertyChanged(nameof(TitleFontSize));
            }
        }

        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        public string ButtonText
        {
            get { return buttonText; }
            set
            {
                buttonText = value;
                OnPropertyChanged(nameof(ButtonText));
            }
        }

        public bool ButtonVisibility
        {
            get { return isButtonVisibility; }
            set { isButtonVisibility = value; OnPropertyChanged(nameof(ButtonVisibility)); }
        }

        public virtual bool Visibility
        {
            get { return visibility; }
            set { visibility = value; OnPropertyChanged(nameof(Visibility)); }
        }

        public bool IsFullScreen
        {
            get { return isFullScreen; }
            set { isFullScreen = value; OnPropertyChanged(nameof(IsFullScreen)); }
        }

        public bool IsShowAnimation
        {
            get { return isShowAnimation; }
            set { isShowAnimation = value; OnPropertyChanged(nameof(IsShowAnimation)); }
        }

        /// <summary>
        /// The getter always reads the application's current touch mode. The setter ignores its
        /// value and only raises the notification, so assigning anything makes bindings re-read the
        /// mode.
        /// </summary>
        public bool IsTouchScreen
        {
            get { return RoomsApplication.Instance.IsTouchMode; }
            set { OnPropertyChanged(nameof(IsTouchScreen)); }
        }

        public bool IsShowTouchKeyboardIcon
        {
            get { return isShowTouchKeyboardIcon; }
            set { isShowTouchKeyboardIcon = value; OnPropertyChanged(nameof(IsShowTouchKeyboardIcon)); }
        }

        public bool SecondaryButtonVisibility
        {
            get { return _secondaryButtonVisibility; }
            // Uses the base-class overload that takes the field by reference to store the value
            // and raise the notification.
            set => OnPropertyChanged(ref _secondaryButtonVisibility, value, nameof(SecondaryButtonVisibility));
        }

        public string SecondaryButtonText
        {
            get { return _secondaryButtonText; }
            set => OnPropertyChanged(ref _secondaryButtonText, value, nameof(SecondaryButtonText));
        }

        /// <summary>
        /// By default this flips Visibility, so one click hides a shown panel and a second click
        /// shows it again.
        /// </summary>
        public virtual void ButtonClick()
        {
            this.Visibility = !this.Visibility;
        }

        /// <summary>
        /// Empty by default; the secondary button does nothing unless a derived panel overrides
        /// this.
        /// </summary>
        public virtual void SecondaryButtonClick()
        {
        }

        public void TouchKeyboardIconClick()
        {
            Log.Instance.Info("[Touch keyboard] Sign in view open touch keyboard.");
            VirtualKeyboardHelper.ShowVirtualKeyboard();
        }

        /// <summary>
        /// Called once the show animation ends. With no subscribers the null-conditional call does
        /// nothing.
        /// </summary>
        public void RaiseOnShowAnimationCompleted()
        {
            OnShowAnimationCompleted?.Invoke(this, EventArgs.Empty);
        }

        public void RaiseOnHideAnimationCompleted()
        {
            OnHideAnimationCompleted?.Invoke(this, EventArgs.Empty);
        }
    }

}
