/*
 * Backs the assign-moderator panel by binding an AssignModeratorViewModel as DataContext and
 * turning that view model's events into toasts shown on CoverGrid. On the first Loaded it detaches
 * that handler and calls Initialize, which subscribes the six event handlers and then calls the
 * view model's Init. Clean reverses this: it clears any toast, unsubscribes, cleans the view model
 * and drops it, after which both Initialize and Clean return at once. At most one toast is on
 * screen, because ShowToast always goes through ToastClear before adding the next one, and
 * nowToast keeps the current one so it can be cleaned. The four success and warning toasts end by
 * calling the view model's LeaveMeeting through their callback, and the cancel panel closes the
 * panel through the parent tab control.
 */
using System;
using System.Windows.Controls;

using RoomsHost.Common.Interfaces;
using RoomsHost.I18N;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;
using RoomsHost.UserControls.Toast;

namespace RoomsHost.Views.Toolbar.AssignModerator
{
    /// <summary>
    /// AssignModeratorMain.xaml のインタラクション ロジック
    /// </summary>
    public partial class AssignModeratorMain : RoomsUserControl, IRoomsViewLifecycle, IRoomsBase
    {
        /// <summary>
        /// ViewModelのキー
        /// </summary>
        public string KeyWord => "AssignModeratorMain";

        /// <summary>
        /// The toast now in CoverGrid, or null; ShowToast sets it and ToastClear cleans it and
        /// resets it to null.
        /// </summary>
        private RoomsUserControl nowToast;

        // <summary>
        // AssignModeratorMainViewModelのインスタンス
        // </summary>
        private AssignModeratorViewModel? assignModeratorViewModel = new AssignModeratorViewModel();

        // <summary>
        /// イニシャライザ
        /// </summary>
        public AssignModeratorMain()
        {
            // The view model is created with the field, so it exists before the XAML is loaded and
            // bound here.
            InitializeComponent();
            this.DataContext = assignModeratorViewModel;
            this.Loaded += AssignModeratorMain_Loaded;
        }

        /// <summary>
        /// loaded
        /// </summary>
        /// <param name="sender">フット</param>
        /// <param name="e">メント</param>
        private void AssignModeratorMain_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // トランザクションId取出し
            LogTransInfo trans = new LogTransInfo();

            // Start and End share one LogTransInfo, which is also handed to Initialize so its log
            // lines join the same transaction.
            Log.Instance.Info("Start", trans);

            //初回loadイベント
            this.Loaded -= AssignModeratorMain_Loaded;

            // 初期化
            Initialize(trans);

            Log.Instance.Info("End", trans);
        }

        /// <summary>
        /// 表示リソース指定
        /// </summary>
        /// <param name="logTransInfo">ログトランザクションId</param>
        /// <param name="deviceId">デバイスID</param>
        public void BindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
            // デフォルト実装なので、処理なし
        }

        /// <summary>
        /// クリーン処理
        /// </summary>
        /// <param name="logTransInfo">ログトランザクションId</param>
        public void Clean(LogTransInfo logTransInfo)
        {
            // After a first Clean the view model is null, so a second Clean does nothing.
            if (this.assignModeratorViewModel == null)
            {
                return;
            }

            // The shown toast is cleaned first, while the view model is still attached.
            ToastClear();
            // Detaching every handler that Initialize attached stops the view model from raising
            // events into this control once it is cleaned.
            this.assignModeratorViewModel.OnShowToastWaiting -= OnShowToastWaiting;
            this.assignModeratorViewModel.OnToastClear -= OnToastClear;
            this.assignModeratorViewModel.OnShowToastSuccessAssignModeratorMultipleAssigned -= OnShowToastSuccessAssignModeratorMultipleAssigned;
            this.assignModeratorViewModel.OnShowToastSuccessAssignModeratorOnlyOneAssigned -= OnShowToastSuccessAssignModeratorOnlyOneAssigned;
            this.assignModeratorViewModel.OnShowToastWarningAssignModeratorEveryoneLeftTheMeeting -= OnShowToastWarningAssignModeratorEveryoneLeftTheMeeting;
            this.assignModeratorViewModel.OnShowToastWarningAssignModeratorNoOneEligible -= OnShowToastWarningAssignModeratorNoOneEligible;

            // The view model is cleaned before the reference is dropped, so its own teardown still
            // runs.
            this.assignModeratorViewModel.Clean(logTransInfo);
            this.assignModeratorViewModel = null;
            this.DataContext = null;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        ///  <param name="logTransInfo">ログトランザクションId</param>
        public void Initialize(LogTransInfo logTransInfo)
        {
            // Once Clean has run, the view model is gone and Initialize cannot set the control up
            // again.
            if (this.assignModeratorViewModel == null)
            {
                return;
            }

            // Handlers are attached before Init, so any event the view model raises from within
            // Init already has a handler.
            this.assignModeratorViewModel.OnShowToastWaiting += OnShowToastWaiting;
            this.assignModeratorViewModel.OnToastClear += OnToastClear;
            this.assignModeratorViewModel.OnShowToastSuccessAssignModeratorMultipleAssigned += OnShowToastSuccessAssignModeratorMultipleAssigned;
            this.assignModeratorViewModel.OnShowToastSuccessAssignModeratorOnlyOneAssigned += OnShowToastSuccessAssignModeratorOnlyOneAssigned;
            this.assignModeratorViewModel.OnShowToastWarningAssignModeratorEveryoneLeftTheMeeting += OnShowToastWarningAssignModeratorEveryoneLeftTheMeeting;
            this.assignModeratorViewModel.OnShowToastWarningAssignModeratorNoOneEligible += OnShowToastWarningAssignModeratorNoOneEligible;

            this.assignModeratorViewModel.Init(logTransInfo);
        }
        /// <summary>
        /// Each of the four outcome handlers builds an ImageToast that differs only in its image
        /// type and I18N key, and all of them pass a callback that calls LeaveMeeting when the
        /// toast invokes it.
        /// </summary>
        private void OnShowToastWarningAssignModeratorNoOneEligible(object? sender, EventArgs e)
        {
            Log.Instance.Info("OnShowToastWarningAssignModeratorNoOneEligible");
            ImageToast toast = new ImageToast(ToastImageType.Warning, I18NKeys.ToastWarningAssignModeratorNoOneEligible, 3000, () =>
            {
                assignModeratorViewModel.LeaveMeeting();
            });
            ShowToast(toast);
        }
        private void OnShowToastWarningAssignModeratorEveryoneLeftTheMeeting(object? sender, EventArgs e)
        {
            Log.Instance.Info("OnShowToastWarningAssignModeratorEveryoneLeftTheMeeting");
            ImageToast toast = new ImageToast(ToastImageType.Warning, I18NKeys.ToastWarningAssignModeratorEveryoneLeftTheMeeting, 3000, () =>
            {
                assignModeratorViewModel.LeaveMeeting();
            });
            ShowToast(toast);
        }

        private void OnShowToastSuccessAssignModeratorOnlyOneAssigned(object? sender, EventArgs e)
        {
            Log.Instance.Info("OnShowToastSuccessAssignModeratorOnlyOneAssigned");
            ImageToast toast = new ImageToast(ToastImageType.Success, I18NKeys.ToastSuccessAssignModeratorOnlyOneAssigned, 3000, () =>
            {
                assignModeratorViewModel.LeaveMeeting();
            });
            ShowToast(toast);
        }

        private void OnShowToastSuccessAssignModeratorMultipleAssigned(object? sender, EventArgs e)
        {
            Log.Instance.Info("OnShowToastSuccessAssignModeratorMultipleAssigned");
            ImageToast toast = new ImageToast(ToastImageType.Success, I18NKeys.ToastSuccessAssignModeratorMultipleAssigned, 3000, () =>
            {
                assignModeratorViewModel.LeaveMeeting();
            });
            ShowToast(toast);
        }


        /// <summary>
        /// Clears the toast when the view model asks for it, for example to take down the waiting
        /// toast.
        /// </summary>
        private void OnToastClear(object? sender, EventArgs e)
        {
            Log.Instance.Info("ToastClean");
            ToastClear();
        }

        /// <summary>
        /// The waiting toast gets no callback; it stays on CoverGrid until the next ShowToast or a
        /// clear event replaces it.
        /// </summary>
        private void OnShowToastWaiting(object? sender, EventArgs e)
        {
            Log.Instance.Info("OnShowToastWaiting");
            WaitingToast toast = new WaitingToast(I18NKeys.ToastWaitLoading);
            ShowToast(toast);
        }

        private void panelCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The parent ToolbarTabControl is found by walking up the visual tree; if there is
            // none, the click does nothing.
            ToolbarTabControl tabControl = VisualTreeUtil.GetVisualParent<ToolbarTabControl>(this);
            if (tabControl != null)
            {
                // -1なので画面閉じた状態
                tabControl.PanelSelectedIndex = -1;
            }
        }

        /// <summary>
        /// トーストを表示する。
        /// </summary>
        /// <param name="toast"></param>
        private void ShowToast(RoomsUserControl toast)
        {
            // Each call starts its own log transaction, separate from whichever event handler
            // called it.
            LogTransInfo logTransInfo = new LogTransInfo();
            Log.Instance.Info("Start", logTransInfo);

            // 表示中のトーストをクリアする
            ToastClear();

            // 次のトーストを表示する
            nowToast = toast;
            // The toast is initialized before it is added to the visual tree.
            nowToast.Initialize(logTransInfo);
            // CoverGrid was emptied by ToastClear, so this toast is its only child.
            this.CoverGrid.Children.Add(toast);

            Log.Instance.Info("End", logTransInfo);
        }

        /// <summary>
        /// トーストをクリアする
        /// </summary>
        private void ToastClear()
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            Log.Instance.Info("Start", logTransInfo);
            // The old toast gets Clean before the reference is dropped; without it, its pending
            // work could outlive it.
            if (nowToast != null)
            {
                // クリーンを実行して、宙に浮いているイベントなど終了処理させる
                nowToast.Clean(logTransInfo);
                nowToast = null;
            }

            // The grid is emptied even when nowToast is null, so no earlier child is left behind.
            this.CoverGrid.Children.Clear();
            Log.Instance.Info("End", logTransInfo);
        }
    }
}
