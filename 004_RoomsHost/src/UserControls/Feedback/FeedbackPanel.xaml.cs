/*
 * Runs a feedback panel with two steps: a star rating, then optional issue details. Pressing a
 * star fills every star up to it; releasing parses the star's Tag as "value,content". Values of 3
 * or more are tracked, trigger praise and schedule leaving, while lower values switch to a detail
 * panel where the user ticks issue checkboxes and types text to submit. One DispatcherTimer
 * handles both the auto-close delays, 15 s when the panel becomes visible and 3 s after praise,
 * and its tick clears the application's IsShowFeedback flag. Hiding the panel resets stars,
 * checkboxes, text and panels, and SubmitEnableConverter enables submit only when an issue is
 * checked and text is present.
 */
using RoomsHost.Utils.Extension;
using RoomsHost.Common.Enums;

using RoomsHost.Utils;
using RoomsHost.ViewModels.Feedback;
using RoomsHost.Views.Bases;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace RoomsHost.UserControls.Feedback
{
    /// <summary>Interaction logic for FeedbackPanel.xaml</summary>
    public partial class FeedbackPanel : RoomsViewLifecycle<ViewModels.Feedback.FeedBackViewModel>
    {
        /// <summary>
        /// Holds the last successfully parsed rating and its text; CreateFeedbackData reads both
        /// when the details are submitted.
        /// </summary>
        private int starValue = 0;
        private string starContent = string.Empty;

        /// <summary>
        /// One timer is shared by every delayed leave; LeaveFeedbackDelay sets its Interval before
        /// each Start, since none is set at creation.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer dispatcherTimer = null;

        /// <summary>
        /// Kept up to date by CheckBox_Checked and CheckBox_Unchecked, so it is true while at least
        /// one issue checkbox is checked.
        /// </summary>
        private static DependencyProperty IsAnyIssueCheckedProperty = DependencyProperty.Register(nameof(IsAnyIssueChecked), typeof(bool), typeof(FeedbackPanel));
        public bool IsAnyIssueChecked
        {
            get => (bool)GetValue(IsAnyIssueCheckedProperty);
            set => SetValue(IsAnyIssueCheckedProperty, value);
        }

        /// <summary>
        /// Each id gains a "Checked" suffix while its checkbox is checked and returns to the base
        /// text when unchecked; the setters raise property change through OnPropertyChanged.
        /// </summary>
        private string audioAutoId = "FB_Audio";
        private string videoAutoId = "FB_Video";
        private string shareAutoId = "FB_Share";
        private string otherAutoId = "FB_Other";
        public string AudioAutoId
        {
            get => audioAutoId;
            set => OnPropertyChanged(ref audioAutoId, value);
        }
        public string VideoAutoId
        {
            get => videoAutoId;
            set => OnPropertyChanged(ref videoAutoId, value);
        }
        public string ShareAutoId
        {
            get => shareAutoId;
            set => OnPropertyChanged(ref shareAutoId, value);
        }
        public string OtherAutoId
        {
            get => otherAutoId;
            set => OnPropertyChanged(ref otherAutoId, value);
        }

        public FeedbackPanel()
        {
            InitializeComponent();
        }

        protected override void OnInitialize(RoomsHost.Utils.Logger.LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);

            // 評分選擇
            starPanel.AddHandler(StackPanel.PreviewMouseLeftButtonDownEvent, new RoutedEventHandler(Star_TouchDown));
            // Preview events are used for press so stars fill as soon as the pointer goes down,
            // and the same handlers serve mouse and touch.
            starPanel.AddHandler(StackPanel.PreviewTouchDownEvent, new RoutedEventHandler(Star_TouchDown));
            starPanel.AddHandler(StackPanel.MouseLeftButtonUpEvent, new RoutedEventHandler(Star_TouchUp));
            starPanel.AddHandler(StackPanel.TouchUpEvent, new RoutedEventHandler(Star_TouchUp));

            // 關閉意見回饋介面
            IsVisibleChanged += FeedbackPanel_IsVisibleChanged;

            // 自動關閉介面用的計時器
            dispatcherTimer = new System.Windows.Threading.DispatcherTimer();
            dispatcherTimer.Tick += DispatcherTimer_Tick;
        }

        protected override void OnClean(RoomsHost.Utils.Logger.LogTransInfo logTransInfo)
        {
            // Removal works with fresh delegate instances because delegates compare equal by
            // target and method.
            starPanel.RemoveHandler(StackPanel.PreviewMouseLeftButtonDownEvent, new RoutedEventHandler(Star_TouchDown));
            starPanel.RemoveHandler(StackPanel.PreviewTouchDownEvent, new RoutedEventHandler(Star_TouchDown));
            starPanel.RemoveHandler(StackPanel.MouseLeftButtonUpEvent, new RoutedEventHandler(Star_TouchUp));
            starPanel.RemoveHandler(StackPanel.TouchUpEvent, new RoutedEventHandler(Star_TouchUp));

            // 關閉意見回饋介面
            IsVisibleChanged -= FeedbackPanel_IsVisibleChanged;

            if (dispatcherTimer != null)
            {
                dispatcherTimer.Tick -= DispatcherTimer_Tick;
            }

            base.OnClean(logTransInfo);
        }

        // PreviewTouchDown or PreviewMouseLeftButtonDown
        private void Star_TouchDown(object sender, RoutedEventArgs e )
        {
            // OriginalSource is the element actually hit, so only presses on a star Image count.
            // Pressing the third child (index 2) fills indices 0 to 2, and an Image that is not a
            // direct child gives -1, so nothing is filled.
            var image = e.OriginalSource as Image;
            if (image != null)
            {
                int index = starPanel.Children.IndexOf(image);
                for (int i = 0; i <= index; i++)
                {
                    if (starPanel.Children[i] is Image star)
                    {
                        star.Source = ResourceUtil.GetDrawingImageResource(DrawingImageResourceKey.Star_fill_24_24);
                    }
                }
            }
        }

        // TouchUp or MouseLeftButtonUp
        private void Star_TouchUp(object sender, RoutedEventArgs e )
        {
            // Marked handled whether or not a star was hit.
            e.Handled = true;
            var image = e.OriginalSource as Image;
            if (image != null)
            {
                // The auto-close timer stops on any star release, even if the Tag then fails to
                // parse.
                dispatcherTimer?.Stop();

                // A Tag like "4,text" gives value 4 and content "text"; because empty entries are
                // dropped, "4," yields one part and the release is ignored.
                string[] tag = image.Tag?.ToString()?.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (tag == null || tag.Length != 2)
                {
                    return;
                }
                int value_ = -1;
                if (int.TryParse(tag[0], out value_))
                {
                    starValue = value_;
                    starContent = tag[1];
                    // Ratings of 3 or more skip the detail panel entirely; lower ratings move to
                    // it and focus the text box.
                    if (value_ >= 3)
                    {
                        ViewModel?.HighStarDataTracking(starValue, starContent);
                        ViewModel?.ShowPraise();
                        DoLeave();
                    }
                    else
                    {
                        rateQualityPanel.Visibility = Visibility.Collapsed;
                        feedbackDetailPanel.Visibility = Visibility.Visible;
                        // 詳細評論需請用戶手動輸入描述時，自動focus feedbackContext
                        feedbackContext.Focus();
                    }
                }
            }
        }

        private void Submit_Click(object sender, RoutedEventArgs e)
        {
            // DoLeave starts the timer only if the view model's IsShowPraise is true after Submit.
            ViewModel?.Submit(CreateFeedbackData());
            DoLeave();
        }

        private FeedbackData CreateFeedbackData()
        {
            // Takes the rating from starValue and starContent, and each checked issue whose
            // DataContext parses as an int and whose Content is non-null; the text is trimmed.
            FeedbackData data = new FeedbackData();
            data.Star = new Tuple<int, string>(starValue, starContent);
            // 選擇回饋問題的項目
            foreach (var checkbox in GetAllIssueCheckBox())
            {
                if (checkbox != null)
                {
                    if (checkbox.IsChecked.HasValue)
                    {
                        if (checkbox.IsChecked.Value)
                        {
                            int value_ = -1;
                            if (int.TryParse(checkbox.DataContext?.ToString(), out value_))
                            {
                                string? content = checkbox.Content?.ToString();
                                if (content != null)
                                    data.Issues.Add(new Tuple<int, string>(value_, content));
                            }
                        }
                    }
                }
            }
            data.FeedbackText = feedbackContext.Text.Trim(); // 清除輸入文字前後的空格，後端驗證空白輸入用

            return data;
        }

        /// <summary>
        /// Lazily yields direct CheckBox children of issuesPanel whose IsChecked is not null, so
        /// indeterminate boxes and nested ones are skipped.
        /// </summary>
        private IEnumerable<CheckBox> GetAllIssueCheckBox()
        {
            foreach (var child in issuesPanel.Children)
            {                
                if (child is CheckBox checkbox)
                {                    
                    if (checkbox.IsChecked.HasValue)
                    {
                        yield return checkbox;
                    }
                }
            }
        }

        private void DoLeave()
        {
            if (ViewModel != null)
            {
                if (ViewModel.IsShowPraise)
                {
                    // Praise stays visible for 3 s before leaving.
                    LeaveFeedbackDelay(3);
                }
            }            
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            var uiCheckBox = sender as CheckBox;
            if (uiCheckBox != null)
            {
                SetIssueItemAutomationId(uiCheckBox, "Checked");
            }
            // A check sets the flag at once, while an uncheck recounts the remaining boxes in
            // CheckIssueState.
            IsAnyIssueChecked = true;
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            var uiCheckBox = sender as CheckBox;
            if (uiCheckBox != null)
            {
                SetIssueItemAutomationId(uiCheckBox);

                IsAnyIssueChecked = CheckIssueState(uiCheckBox);
            }
        }

        private bool CheckIssueState(CheckBox checkBox)
        {
            // Ignores the box just unchecked by reference. For example, unchecking audio while
            // video is still checked returns true, and unchecking the last checked box returns
            // false.
            bool isAnyChecked = false;
            foreach (var checkbox in GetAllIssueCheckBox())
            {
                if (checkbox != null && checkBox != null && checkbox != checkBox)
                {
                    if (checkbox.IsChecked.HasValue)
                    {
                        isAnyChecked = isAnyChecked || checkbox.IsChecked.Value;
                    }
                }
            }
            return isAnyChecked;
        }

        private void Reset()
        {
            for (int index = 0; index < starPanel.Children.Count; index++)
            {
                if (starPanel.Children[index] is Image star)
                {
                    star.Source = ResourceUtil.GetDrawingImageResource(DrawingImageResourceKey.Star_24_24);
                }
            }

            for (int index = 0; index < issuesPanel.Children.Count; index++)
            {
                if (issuesPanel.Children[index] is CheckBox checkbox)
                {
                    // Unchecking raises the Unchecked handler for boxes that were checked, which
                    // restores their automation ids and recomputes IsAnyIssueChecked.
                    checkbox.IsChecked = false;
                }
            }

            feedbackContext.Text = "";

            rateQualityPanel.Visibility = Visibility.Visible;
            feedbackDetailPanel.Visibility = Visibility.Collapsed;

            if (ViewModel != null)
            {
                // The view model returns to the rating state, so the next showing starts without
                // praise.
                ViewModel.IsShowPraise = false;
                ViewModel.IsShowFeedback = true;
            }
        }

        private void LeaveFeedback()
        {
            // Leaving is requested through the application-wide flag rather than by changing this
            // panel's own Visibility.
            RoomsApplication.Instance.IsShowFeedback = false;
        }

        private void LeaveFeedbackDelay(int delay)
        {
            if (dispatcherTimer == null)
                return;

            // Each call sets the delay before starting, such as 15 s when shown or 3 s after
            // praise.
            dispatcherTimer.Interval = TimeSpan.FromSeconds(delay);
            dispatcherTimer?.Start();
        }

        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            LeaveFeedback();
        }

        private void FeedbackPanel_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // NewValue arrives boxed, so the pattern match unboxes it; hiding the panel also hides
            // the virtual keyboard.
            if (e.NewValue is bool VisibleState)
            {
                if (VisibleState)
                {
                    LeaveFeedbackDelay(15);
                }
                else
                {
                    Reset();
                    RoomsHost.Utils.VirtualKeyboard.VirtualKeyboardHelper.HideVirtualKeyboard();
                }
            }                
        }

        private void Cancel_Click(object sender, InputEventArgs e)
        {
            ViewModel?.CancelDataTracking();
            // Stopping the timer keeps a pending auto-close from firing after the user has already
            // cancelled.
            dispatcherTimer?.Stop();
            LeaveFeedback();
        }

        private void SetIssueItemAutomationId(CheckBox checkBox, string status = "")
        {
            if (checkBox != null)
            {
                // Names not listed are ignored, and the default empty status restores the base id.
                switch (checkBox.Name)
                {
                    case "audioIssue":
                        AudioAutoId = "FB_Audio" + status;
                        break;
                    case "videoIssue":
                        VideoAutoId = "FB_Video" + status;
                        break;
                    case "shareIssue":
                        ShareAutoId = "FB_Share" + status;
                        break;
                    case "otherIssue":
                        OtherAutoId = "FB_Other" + status;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 送出按鈕狀態轉換器
    /// Converts the state of the submit button.
    /// </summary>
    public class SubmitEnableConverter : IMultiValueConverter
    {
        /// <summary>
        /// 轉換方法
        /// Converts the specified values.
        /// </summary>
        /// <param name="values">值陣列
        /// The values.</param>
        /// <param name="targetType">目標類型
        /// Type of the target.</param>
        /// <param name="parameter">參數
        /// The parameter.</param>
        /// <param name="culture">文化資訊
        /// The culture.</param>
        /// <returns>
        /// 轉換後的值
        /// </returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // values[0] := CheckBox.IsChecked
            // values[1] := TextBox.Text

            if (values == null || values.Length != 2)
            {
                // Any count other than exactly two values keeps submit disabled.
                return false;
            }

            // For example, [true, "abc"] gives true, while [true, ""] and [false, "abc"] both give
            // false.
            bool result = false;
            // values[0] 為陣列中任一個 CheckBox 為 true 時成立，沒有限制只需要選一項
            if (values[0] is bool isCheckBoxChecked && isCheckBoxChecked)
            {
                // values[1] 為 TextBox 有填入文字，有限制只需要選一項、同時輸入框要有文字，才開啟送出按鈕
                if (values[1] is string text && !string.IsNullOrEmpty(text))
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// 轉換方法
        /// Converts the specified values.
        /// </summary>
        /// <param name="value">值
        /// The value.</param>
        /// <param name="targetTypes">目標類型陣列
        /// The target types.</param>
        /// <param name="parameter">參數
        /// The parameter.</param>
        /// <param name="culture">文化資訊
        /// The culture.</param>
        /// <exception cref="NotImplementedException"></exception>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
