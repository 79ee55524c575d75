/*
 * Wraps an AdornerPopup anchored to an owner element and shows a fresh TPopupTemplateType view,
 * bound to the given data context, each time IsOpen becomes true. When the popup raises Closed,
 * Dispose clears its content and notifies IsOpen listeners, and the toolbar debounce that opening
 * disabled is turned back on. A custom placement callback centers the popup over its owner, keeps
 * its right edge inside the limit width, and puts it above or below the owner depending on which
 * half of the area the owner sits in.
 */
using RoomsHost.UserControls.Popups;
using RoomsHost.Utils.Logger;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace RoomsHost.Views.Toolbar
{
    public class ToolbarPopup<TPopupTemplateType> : INotifyPropertyChanged where TPopupTemplateType : Visual
    {
        protected FrameworkElement _owner;
        protected string _ownerLogKeyword;
        protected AdornerPopup _popup;

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Public Properties

        public virtual bool IsOpen
        {
            set
            {
                // Setting the current value does nothing, so no extra content is built and no
                // change is raised.
                if (_popup.IsOpen == value) return;
                if (value)
                {
                    // Content is rebuilt on each open because Dispose drops the previous child;
                    // its visibility copies the stored IsVisible value.
                    _popup.Child = new ContentPresenter()
                    {
                        Content = _popup.DataContext,
                        Visibility = IsVisible ? Visibility.Visible : Visibility.Collapsed,
                        ContentTemplate = new DataTemplate()
                        {
                            VisualTree = new FrameworkElementFactory(typeof(TPopupTemplateType))
                        }
                    };
                    _popup.PlacementTarget = _owner;
                    _popup.IsOpen = true;
                    Log.Instance.Info($"{_ownerLogKeyword},{nameof(AdornerPopup)},IsOpen={IsOpen}");
                }
                else
                {
                    _popup.IsOpen = false;
                    Log.Instance.Info($"{_ownerLogKeyword},{nameof(AdornerPopup)},IsOpen={IsOpen}");
                }
                OnPropertyChanged();
            }
            get
            {
                return _popup.IsOpen;
            }
        }

        public bool StaysOpen
        {
            set
            {
                if (_popup == null) return;
                _popup.StaysOpen = value;
            }
            get
            {
                return _popup?.StaysOpen ?? false;
            }
        }

        /// <summary>
        /// Kept apart from the child so a value set while closed applies to the content built on
        /// the next open.
        /// </summary>
        private bool isVisible = true;

        public bool IsVisible
        {
            set
            {
                isVisible = value;
                if (_popup.Child != null)
                {
                    _popup.Child.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            get
            {
                return isVisible;
            }
        }

        public PopupAnimation PopupAnimation
        {
            get => _popup?.PopupAnimation ?? PopupAnimation.None;
            set
            {
                if (_popup is not null)
                {
                    _popup.PopupAnimation = value;
                }
            }
        }

        #endregion

        public ToolbarPopup(FrameworkElement owner, string ownerLogKeyword, object dataContext = null)
        {
            _owner = owner;
            _ownerLogKeyword = ownerLogKeyword;

            _popup = new AdornerPopup(owner)
            {
                DataContext = dataContext,
                Placement = PlacementMode.Top,
                PopupAnimation = PopupAnimation.None,
                VerticalOffset = 30,
                CustomPopupPlacementCallback = PopupPlacementCallback,
                StaysOpen = false,
            };

            // After a close, Dispose clears the child and its data context before the debounce is
            // re-enabled.
            _popup.Closed += (s, e) =>
            {
                Dispose();

                RoomsToolbar.Instance?.EnableDebounce();
                Log.Instance.Info($"{_ownerLogKeyword},{nameof(AdornerPopup)},Closed");
            };

            _popup.Opened += (s, e) =>
            {
                // Debounce stays off while the popup is open and is turned back on in the Closed
                // handler.
                RoomsToolbar.Instance?.DisableDebounce();
                Log.Instance.Info($"{_ownerLogKeyword},{nameof(AdornerPopup)},Opened");
            };
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual Point PopupPlacementCallback(Size limitSize, Size popupSize, Rect targetBounds, Point offset)
        {
            //1. 先校正Popup朝向：（楼层效果或弹窗）
            var actualHorizonOffset = -(popupSize.Width - targetBounds.Width) / 2;

            // The horizontal offset first centers the popup on the target, then pulls it left by
            // any overflow past limitSize.Width. Example: a 300-wide popup over a 100-wide target
            // at left 900 with limit 1000 starts at -100, its right edge would reach 1100, so the
            // offset becomes -200.
            var differWidth = (targetBounds.Left + actualHorizonOffset + popupSize.Width) - limitSize.Width;
            if (differWidth > 0)
            {
                actualHorizonOffset -= differWidth;
            }

            // Placed above, the popup's bottom sits offset.Y above the target's top, e.g. y is
            // -200 minus offset.Y for a 200-high popup.
            Point popupPosition = new Point(actualHorizonOffset, -popupSize.Height - offset.Y); // 默认朝上
            // A target whose center is in the upper half, or exactly on the middle, opens the
            // popup downward, starting offset.Y below the target's bottom.
            if (targetBounds.Top + targetBounds.Height / 2 <= limitSize.Height / 2)
            {
                popupPosition = new Point(actualHorizonOffset, targetBounds.Height + offset.Y); //现在朝下

            }

            Log.Instance.Info($"{nameof(AdornerPopup)} position:{popupPosition}");
            return popupPosition;
        }

        public void ResetPopupPlacement()
        {
            _popup?.RefreshAdorner();
        }

        /// <summary>
        /// Closes the popup and drops its content; the IsOpen setter builds new content on the next
        /// open, so the popup can be reopened after this call.
        /// </summary>
        public void Dispose()
        {
            _popup.IsOpen = false;
            if (_popup.Child is ContentPresenter popupContent)
            {
                // 使用完之后依赖注入对象置空，需要重新使用依赖注入赋值。
                popupContent.DataContext = null;
            }
            _popup.Child = null;
            // Raised here because _popup.IsOpen was changed directly rather than through the
            // IsOpen setter.
            OnPropertyChanged(nameof(IsOpen));
            Log.Instance.Info($"{nameof(AdornerPopup)} Dispose");
        }
    }
}
