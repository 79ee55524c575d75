/*
 * Declares the feedback view model contract, which, unlike its neighbours, carries no Guid or COM
 * attributes. Ratings, issues and free text go in through setters, and the flow ends with
 * sendFeedback, sendGenearlFeedback, endWithHighStar or endWithCancel.
 */
using System.ComponentModel;

namespace DranoNex
{
    public partial interface ITsFeedBackViewModel : INotifyPropertyChanged, ViewModels.IViewModel, ITsFeedBackViewModelNative
    {
        new event PropertyChangedEventHandler PropertyChanged;
        void init();
        void clean();
        void addSink(ITsFeedBackViewModelSink sink);
        void removeSink(ITsFeedBackViewModelSink sink);
        /// <summary>
        /// Both setters pair an enum category with a string value.
        /// </summary>
        void setStarts(EStartsType type, string value);
        void setIssues(EIssuesType type, string value);
        void setFeedbackContext(string feedback);
        void sendFeedback();
        void sendGenearlFeedback();
        void endWithHighStar(EStartsType type, string value);
        void endWithCancel();
    }
}
