/*
 * One selectable tab of the share guide strip, showing either a selected or an unselected
 * icon-and-text pair and reporting its state to UI automation. Setting IsSelected swaps which pair
 * is visible, refreshes the automation id and raises IsSelectedChanged, which ShareGuideTab has
 * handlers for. The control is its own DataContext, so bindings in its markup resolve against
 * these properties.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media;

namespace RoomsHost.UserControls.ShareGuide
{
    /// <summary>
    /// Interaction logic for ShareGuideTabItem.xaml
    /// </summary>
    public partial class ShareGuideTabItem : UserControl
    {
        public ImageSource SelectedIcon
        {
            get { return (ImageSource) GetValue(SelectedIconProperty); }
            set { SetValue(SelectedIconProperty, value); }
        }
        public static readonly DependencyProperty SelectedIconProperty =
            DependencyProperty.Register("SelectedIcon", typeof(ImageSource), typeof(ShareGuideTabItem));

        public ImageSource UnselectedIcon
        {
            get { return (ImageSource) GetValue(UnselectedIconProperty); }
            set { SetValue(UnselectedIconProperty, value); }
        }
        public static readonly DependencyProperty UnselectedIconProperty =
            DependencyProperty.Register("UnselectedIcon", typeof(ImageSource), typeof(ShareGuideTabItem));

        public string ItemText
        {
            get { return (string) GetValue(ItemTextProperty); }
            set { SetValue(ItemTextProperty, value); }
        }
        public static readonly DependencyProperty ItemTextProperty =
            DependencyProperty.Register("ItemText", typeof(string), typeof(ShareGuideTabItem), new PropertyMetadata(string.Empty));

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }
        /// <summary>
        /// The order is automation id, then visuals, then the event, so listeners see the item
        /// already updated. The callback fires only on change, so an item left at the default false
        /// never runs UpdateLayout.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(ShareGuideTabItem), new PropertyMetadata(false, (d,e)=>
            {
                if(d is ShareGuideTabItem obj)
                {
                    obj.UpdateAutomationId();
                    obj.UpdateLayout();
                    obj.IsSelectedChanged?.Invoke(obj, new System.EventArgs());
                }
            }));
        /// <summary>
        /// Raised from the IsSelected callback with the item as sender and empty event args.
        /// </summary>
        public event System.EventHandler IsSelectedChanged;
        public bool IsBeta
        {
            get { return (bool)GetValue(IsBetaProperty); }
            set { SetValue(IsBetaProperty, value); }
        }
        public static readonly DependencyProperty IsBetaProperty =
          DependencyProperty.Register("IsBeta", typeof(bool), typeof(ShareGuideTabItem), new PropertyMetadata(false, (d, e) =>
          {
          }));
        public string AutomationName
        {
            get { return (string)GetValue(AutomationNameProperty); }
            set { SetValue(AutomationNameProperty, value); }
        }
        /// <summary>
        /// The default "ShareGuideTabItem" only reaches the automation id once a callback calls
        /// UpdateAutomationId.
        /// </summary>
        public static readonly DependencyProperty AutomationNameProperty =
            DependencyProperty.Register("AutomationName", typeof(string), typeof(ShareGuideTabItem), new PropertyMetadata("ShareGuideTabItem", (d, e) =>
            {
                if(d is ShareGuideTabItem obj)
                {
                    obj.UpdateAutomationId();
                }
            }));

        public ShareGuideTabItem()
        {
            InitializeComponent();
            // Without this, bindings in the markup would look at an inherited DataContext instead
            // of these properties.
            this.DataContext = this;
        }

        /// <summary>
        /// Example: AutomationName "Camera" gives "Camera_Focus" while selected and
        /// "Camera_Unfocus" otherwise.
        /// </summary>
        private void UpdateAutomationId()
        {
            var state = IsSelected ? "Focus" : "Unfocus";
            AutomationProperties.SetAutomationId(this, this.AutomationName + "_" + state);
        }

        /// <summary>
        /// Exactly one of the two icon-and-text pairs is visible at a time. The hidden pair is
        /// Collapsed, so it takes up no layout space.
        /// </summary>
        private void UpdateLayout()
        {
            if (IsSelected)
            {
                unselectedIcon.Visibility = Visibility.Collapsed;
                unselectedText.Visibility = Visibility.Collapsed;
                selectedIcon.Visibility = Visibility.Visible;
                selectedText.Visibility = Visibility.Visible;
            }
            else
            {
                unselectedIcon.Visibility = Visibility.Visible;
                unselectedText.Visibility = Visibility.Visible;
                selectedIcon.Visibility = Visibility.Collapsed;
                selectedText.Visibility = Visibility.Collapsed;
            }
        }
    }
}
