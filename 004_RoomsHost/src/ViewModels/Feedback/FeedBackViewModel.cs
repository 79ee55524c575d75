/*
 * Sends a star rating, issues and free text to the feedback controller, then switches the view
 * from the feedback form to the praise panel. IsShowFeedback starts true and IsShowPraise false.
 * ShowPraise flips both, which Submit does after sending. Separate methods report a cancel or a
 * high-star choice to the same controller.
 */
using CommunityToolkit.Mvvm.Input;
using DranoNex;
using RoomsHost.Common;
using RoomsHost.Common.UIControllers;
using System;
using System.Collections.Generic;
using System.Text;

namespace RoomsHost.ViewModels.Feedback
{
    public class FeedBackViewModel : ViewModelBase<UITouchFeedBackViewModel>
    {
        private bool isShowFeedback = true;
        private bool isShowPraise;
        public bool IsShowPraise
        {
            get => isShowPraise;
            set
            {
                isShowPraise = value;
                OnPropertyChanged();
            }
        }
        public bool IsShowFeedback
        {
            get => isShowFeedback;
            set
            {
                isShowFeedback = value;
                OnPropertyChanged();

            }
        }

        public void Submit(FeedbackData feedbackData)
        {
            LogInfo("Start");
            // With no data or no controller, nothing is sent and the view stays on the feedback
            // form.
            if (feedbackData == null || ViewModelController == null)
            {
                return;
            }

            StringBuilder feedbackBuilder = new StringBuilder();
            feedbackBuilder.Append("[Feedback] Submit feedback,");
            // The star and issue ints are cast straight to the controller enums. The log uses
            // Enum.GetName, which yields null for values without a named member.
            ViewModelController.setStarts((EStartsType)feedbackData.Star.Item1, feedbackData.Star.Item2);
            feedbackBuilder.Append($" Star type={System.Enum.GetName(typeof(EStartsType), feedbackData.Star.Item1)}, Star text={feedbackData.Star.Item2},");

            // Issues defaults to an empty list, so with no issues this loop adds nothing.
            foreach (var item in feedbackData.Issues)
            {
                ViewModelController.setIssues((EIssuesType)item.Item1, item.Item2);
                feedbackBuilder.Append($" Issue type={System.Enum.GetName(typeof(EIssuesType), item.Item1)}, Issue text={item.Item2},");
            }
            ViewModelController.setFeedbackContext(feedbackData.FeedbackText);
            feedbackBuilder.Append($" Feedback context={feedbackData.FeedbackText}");
            // The controller receives stars, issues and context before sendFeedback. The view
            // switches to praise only after sending.
            ViewModelController.sendFeedback();

            ShowPraise();
            LogInfo($"End,Feedback={feedbackBuilder}");
        }

        public void ShowPraise()
        {
            IsShowFeedback = false;
            IsShowPraise = true;
        }

        public void CancelDataTracking()
        {
            ViewModelController?.endWithCancel();
        }

        public void HighStarDataTracking(int starType, string starText)
        {
            EStartsType newStarType = EStartsType.AppDefault;
            // Converts the int to an enum through its string form. The controller is called only
            // when parsing succeeds.
            if (System.Enum.TryParse<EStartsType>(starType.ToString(), out newStarType))
            {
                ViewModelController.endWithHighStar(newStarType, starText);
            }
        }
    }
    public class FeedbackData
    {
        public List<Tuple<int, string>> Issues { get; set; } = new List<Tuple<int, string>>();
        public Tuple<int, string> Star { get; set; }
        public string FeedbackText { get; set; }
    }
}
