/*
 * Builds and shows the app's message dialogs, picking the touch or the non-touch dialog class from
 * RoomsApplication.Instance.IsTouchMode on each call. The Show methods run their work through the
 * main monitor window's Dispatcher.Invoke, which blocks the caller until the delegate returns, and
 * do nothing when that window is null. The Get methods build the same dialogs on the calling
 * thread without showing them and leave showing to the caller. Every method first logs the title,
 * the message and a caller name built from the compiler-filled caller attributes.
 */
using RoomsHost.I18N;
using RoomsHost.UserControls.Dialog;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Windows;
using System;
using System.Windows.Threading;
using System.Runtime.CompilerServices;

namespace RoomsHost.Utils
{
    /// <summary>
    /// 弹窗工具类
    /// </summary>
    internal static class DialogUtil
    {
        /// <summary>
        /// Read again on every access, so a window swapped in WindowManager is picked up; when it
        /// is null, each Show method below shows nothing and never calls callBack.
        /// </summary>
        private static MainWindow CurrentWindow => WindowManager.Instance.MainMonitorWindow;

        /// <summary>
        /// 显示简单弹窗，单按钮，点击后关闭
        /// </summary>
        /// <param name="title">弹窗标题</param>
        /// <param name="message">弹窗描述</param>
        public static void ShowSimpleDialog(string title, string message, Action<bool> callBack = null, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            var callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            Log.Instance.Info($"title:{title} message:{message},Caller={callerMethodName}");

            // Invoke is synchronous, and ShowDialog inside it is modal, so the calling thread
            // waits here until the user closes the dialog.
            CurrentWindow?.Dispatcher.Invoke(() =>
            {
                IMessageDialog dialog;
                // The touch dialog puts OK in the primary slot and the mouse dialog puts it in the
                // secondary slot; the unused slot gets an empty string in both.
                if (RoomsApplication.Instance.IsTouchMode)
                {
                    dialog = new MessageDialogTouch(new DialogConfig()
                    {
                        Title = title,
                        Message = message,
                        PrimaryButtonText = I18NKeys.ButtonOK.GetLocalizationString(),
                        SecondaryButtonText = string.Empty
                    }, callBack);
                }
                else
                {
                    dialog = new MessageDialog(new DialogConfig()
                    {
                        Title = title,
                        Message = message,
                        PrimaryButtonText = string.Empty,
                        SecondaryButtonText = I18NKeys.ButtonOK.GetLocalizationString()
                    }, callBack);
                }
                // Blocks until the dialog closes; the click result reaches the caller only through
                // callBack.
                dialog.ShowDialog();
            });
        }

        /// <summary>
        /// 显示简单弹窗，单按钮，点击后关闭
        /// </summary>
        /// <param name="title">弹窗标题</param>
        /// <param name="message">弹窗描述</param>
        /// <param name="callBack">关闭弹窗的回调</param>
        public static void ShowSimpleDialogAsync(string title, string message, Action<bool> callBack = null, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            var callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            Log.Instance.Info($"title:{title} message:{message},Caller={callerMethodName}");

            // Invoke still waits for the delegate, but the delegate ends at Show(), which does not
            // wait for the dialog to close, so the caller goes on while the dialog is open.
            CurrentWindow?.Dispatcher.Invoke(() =>
            {
                IMessageDialog dialogBase = null;
                if (RoomsApplication.Instance.IsTouchMode)
                {
                    dialogBase = new MessageDialogTouch(new DialogConfig()
                    {
                        Title = title,
                        Message = message,
                        PrimaryButtonText = I18NKeys.ButtonOK.GetLocalizationString(),
                        SecondaryButtonText = string.Empty
                    }, callBack);
                }
                else
                {
                    dialogBase = new MessageDialog(new DialogConfig()
                    {
                        Title = title,
                        Message = message,
                        PrimaryButtonText = string.Empty,
                        SecondaryButtonText = I18NKeys.ButtonOK.GetLocalizationString()
                    }, callBack);
                }
                // Non-modal, so nothing here can read Result; callBack is the only way to get the
                // user's choice.
                dialogBase.Show();
            });
        }

        /// <summary>
        /// 显示简单弹窗，单按钮，点击后关闭
        /// </summary>
        /// <param name="title">弹窗标题</param>
        /// <param name="message">弹窗描述</param>
        /// <param name="callBack">关闭弹窗的回调</param>
        /// <returns>返回IMessageDialog实例</returns>
        public static IMessageDialog GetSimpleDialog(string title, string message, Action<bool> callBack = null, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            var callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            Log.Instance.Info($"title:{title} message:{message},Caller={callerMethodName}");

            // Nothing is dispatched here, so this has to be called on a thread that can create WPF
            // elements, and the caller must show the returned dialog itself.
            IMessageDialog dialog;
            if (RoomsApplication.Instance.IsTouchMode)
            {
                dialog = new MessageDialogTouch(new DialogConfig()
                {
                    Title = title,
                    Message = message,
                    PrimaryButtonText = I18NKeys.ButtonOK.GetLocalizationString(),
                    SecondaryButtonText = string.Empty
                }, callBack);
            }
            else
            {
                dialog = new MessageDialog(new DialogConfig()
                {
                    Title = title,
                    Message = message,
                    PrimaryButtonText = string.Empty,
                    SecondaryButtonText = I18NKeys.ButtonOK.GetLocalizationString()
                }, callBack);
            }

            // The dialog is returned unshown, with the OK slot chosen as in ShowSimpleDialog.
            return dialog;
        }

        /// <summary>
        ///  显示确认弹窗，左侧为确定按钮，右侧为取消按钮
        /// </summary>
        /// <param name="title">弹窗标题</param>
        /// <param name="message">弹窗描述</param>
        /// <returns>点击左侧按钮返回true，点击右侧返回false</returns>
        public static bool ShowConfirmDialog(string title, string message, Action<bool> callBack = null, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            var callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            Log.Instance.Info($"title:{title} message:{message},Caller={callerMethodName}");

            // Invoke returns the bool from the delegate, ?. turns it into null when there is no
            // main window, and ?? false makes that case read as a cancel.
            return CurrentWindow?.Dispatcher.Invoke(() =>
            {
                // Both slots are filled, OK as primary and Cancel as secondary, and the same
                // config is used for the touch and the mouse dialog.
                var config = new DialogConfig()
                {
                    Title = title,
                    Message = message,
                    PrimaryButtonText = I18NKeys.ButtonOK.GetLocalizationString(),
                    SecondaryButtonText = I18NKeys.ButtonCancel.GetLocalizationString()
                };
                IMessageDialog dialog;
                if (RoomsApplication.Instance.IsTouchMode)
                {
                    dialog = new MessageDialogTouch(config, callBack);
                }
                else
                {
                    dialog = new MessageDialog(config, callBack);
                }
                dialog.ShowDialog();
                // Read only after ShowDialog has returned, so it holds the choice the user made.
                return dialog.Result;
            }) ?? false;
        }

        /// <summary>
        /// 显示确认弹窗，左侧为确定按钮，右侧为取消按钮
        /// </summary>
        /// <param name="title">弹窗标题</param>
        /// <param name="message">弹窗描述</param>
        /// <returns>点击左侧按钮返回true，点击右侧返回false</returns>
        public static bool ShowConfirmDialog(I18NKeys title, I18NKeys message, I18NKeys? primaryButtonText, I18NKeys? secondaryButtonText, Action<bool> callBack = null, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            var callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            // The log holds the I18NKeys names, not the localized text shown in the dialog.
            Log.Instance.Info($"title:{title} message:{message},Caller={callerMethodName}");

            // Same flow as the string overload: no main window gives false, and the delegate
            // blocks until the dialog closes.
            return CurrentWindow?.Dispatcher.Invoke(() =>
            {
                var config = new DialogConfig();
                config.Title = title.GetLocalizationString();
                config.Message = message.GetLocalizationString();
                // A null key leaves that button's text empty; for example, passing null as
                // secondaryButtonText gives a dialog with only the primary button text set.
                if (primaryButtonText.HasValue)
                {
                    config.PrimaryButtonText = primaryButtonText.Value.GetLocalizationString();
                }
                else
                {
                    config.PrimaryButtonText = string.Empty;
                }
                if (secondaryButtonText.HasValue)
                {
                    config.SecondaryButtonText = secondaryButtonText.Value.GetLocalizationString();
                }
                else
                {
                    config.SecondaryButtonText = string.Empty;
                }

                // The config is built before the mode check, so both dialog classes get the same
                // localized text.
                IMessageDialog dialog;
                if (RoomsApplication.Instance.IsTouchMode)
                {
                    dialog = new MessageDialogTouch(config, callBack);
                }
                else
                {
                    dialog = new MessageDialog(config, callBack);
                }
                dialog.ShowDialog();
                // The result is read after the modal ShowDialog has returned.
                return dialog.Result;
            }) ?? false;
        }

        /// <summary>
        /// 显示确认弹窗，左侧为确定按钮，右侧为取消按钮
        /// </summary>
        /// <param name="title">弹窗标题</param>
        /// <param name="message">弹窗描述</param>
        /// <returns>点击左侧按钮返回true，点击右侧返回false</returns>
        public static IMessageDialog GetConfirmDialog(I18NKeys title, I18NKeys message, I18NKeys? primaryButtonText, I18NKeys? secondaryButtonText, Action<bool> callBack = null, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            var callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            Log.Instance.Info($"title:{title} message:{message},Caller={callerMethodName}");

            // Builds the same config as the I18NKeys ShowConfirmDialog, but on the calling thread,
            // so localization and dialog creation happen wherever the caller runs.
            var config = new DialogConfig();
            config.Title = title.GetLocalizationString();
            config.Message = message.GetLocalizationString();
            // A null button key becomes an empty string here too.
            if (primaryButtonText.HasValue)
            {
                config.PrimaryButtonText = primaryButtonText.Value.GetLocalizationString();
            }
            else
            {
                config.PrimaryButtonText = string.Empty;
            }
            if (secondaryButtonText.HasValue)
            {
                config.SecondaryButtonText = secondaryButtonText.Value.GetLocalizationString();
            }
            else
            {
                config.SecondaryButtonText = string.Empty;
            }

            IMessageDialog dialog;
            if (RoomsApplication.Instance.IsTouchMode)
            {
                dialog = new MessageDialogTouch(config, callBack);
            }
            else
            {
                dialog = new MessageDialog(config, callBack);
            }
            // Returned without being shown; the caller picks ShowDialog or Show and reads Result
            // or waits for callBack.
            return dialog;
        }
    }
}
