/*
 * Describes a sign-in controller with Init and Clean that take log info, a URI check that returns
 * a boolean, loading of the URL, and a hook that runs script when navigation starts.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Common.Interfaces;
using RoomsHost.I18N;
using RoomsHost.UserControls.WebView;
using RoomsHost.Utils;
using RoomsHost.Utils.DataVirtualization;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Meeting;
using RoomsHost.ViewModels.ViewPortViewModel;
using RoomsHost.ViewModels.WebinarAttendee;
using System;
using System.Timers;
using System.Windows;

namespace RoomsHost.ViewModels.SignIn
{
    public interface ISigninController
    {
        void Init(LogTransInfo logTransInfo);

        void Clean(LogTransInfo logTransInfo);

        bool ValidateUri(LogTransInfo logTransInfo, Uri uri);

        void LoadUrl();

        void ExecuteScriptOnNavigationStarting();
    }
}
