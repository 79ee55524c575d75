/*
 * Binds the meeting break view model from the shared view model manager as this control's data
 * context when it is initialized, and removes it when it is cleaned.
 */
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.WebinarAttendee;
using RoomsHost.Views.Bases;
using System.Windows;

namespace RoomsHost.Views.WebinarAttendee;

public partial class WebinarAttendeeMeetingBreakMask
{
    public WebinarAttendeeMeetingBreakMask()
    {
        InitializeComponent();
    }

    protected override void OnInitialize(LogTransInfo logTransInfo)
    {
        base.OnInitialize(logTransInfo);

        WebinarAttendeeViewModelManager.Instance.MeetingBreakViewModel.UseDataContext(logTransInfo, this);
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        // Unbinds before the base clean, the reverse of OnInitialize, where the base runs first.
        WebinarAttendeeViewModelManager.Instance.MeetingBreakViewModel.RemoveDataContext(logTransInfo, this);
        base.OnClean(logTransInfo);
    }
}
