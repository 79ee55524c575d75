/*
 * Displays a pair of text values, Title and Value, each a string dependency property that defaults
 * to empty. Setting AutomationName fires a change callback that assigns UI Automation ids to the
 * tbxTitle and tbxValue elements. Both ids are built from that one name, so each instance of the
 * control can be told apart by automation tools.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;

namespace RoomsHost.UserControls.ShareGuide
{
    /// <summary>
    /// MeetingInfoItem.xaml 的交互逻辑
    /// </summary>
    public partial class MeetingInfoItem : UserControl
    {
        #region Dependency Property

        public static readonly DependencyProperty TitleProperty =
          DependencyProperty.Register("Title", typeof(string), typeof(MeetingInfoItem), new PropertyMetadata(string.Empty));

        public string Title
        {
            get
            {
                return (string)GetValue(TitleProperty);
            }
            set
            {
                SetValue(TitleProperty, value);
            }
        }

        public static readonly DependencyProperty ValueProperty =
         DependencyProperty.Register("Value", typeof(string), typeof(MeetingInfoItem), new PropertyMetadata(string.Empty));

        public string Value
        {
            get
            {
                return (string)GetValue(ValueProperty);
            }
            set
            {
                SetValue(ValueProperty, value);
            }
        }

        /// <summary>
        /// The callback runs only when the value actually changes, so a control whose
        /// AutomationName is never set away from its empty default never gets ids assigned here.
        /// </summary>
        public static readonly DependencyProperty AutomationNameProperty =
                DependencyProperty.Register("AutomationName",
                typeof(string),
                typeof(MeetingInfoItem),
                new PropertyMetadata(string.Empty, (sender, args) =>
                {
                    if (sender is MeetingInfoItem ctrl)
                    {
                        ctrl.UpdateAutomationId();
                    }
                }));

        public string AutomationName
        {
            get
            {
                return (string)GetValue(AutomationNameProperty);
            }
            set
            {
                SetValue(AutomationNameProperty, value);
            }
        }
        #endregion
        public MeetingInfoItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds both ids from the same name, for example AutomationName "Host" gives
        /// SGW_Host_Title and SGW_Host_Value, so the two elements share a prefix and differ only in
        /// their suffix.
        /// </summary>
        private void UpdateAutomationId()
        {
            AutomationProperties.SetAutomationId(tbxTitle, $"SGW_{AutomationName}_Title"); 
            AutomationProperties.SetAutomationId(tbxValue, $"SGW_{AutomationName}_Value"); 
        }

    }
}
