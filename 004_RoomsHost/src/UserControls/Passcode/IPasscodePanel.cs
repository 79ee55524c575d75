/*
 * Describes a passcode entry panel that exposes the typed password, reports its outcome through
 * the DialogResult event, and can focus, reset and show or hide its error state.
 */
using RoomsHost.Common.Models;
using System;

namespace RoomsHost.UserControls.Passcode
{
    public interface IPasscodePanel
    {
        event EventHandler<TransEntity<bool>> DialogResult;

        string Password { get; }

        /// <summary>
        /// 显示错误状态
        /// </summary>
        void ShowError();

        void FocusPasswordBox();
        void Reset();
        void HideError();
    }
}
