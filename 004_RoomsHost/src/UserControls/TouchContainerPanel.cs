/*
 * Hosts a title and body in a templated panel that has an optional cancel button, two cover grids
 * for toast content, and a moveable container whose content can be carried into a MoveableWindow.
 * OnApplyTemplate resolves the template parts, and OnTransContentToWindow resolves them again from
 * the window's element. Both paths then refresh the cancel button's visibility and text and the
 * body cover size. A routed command is bound on the panel, and also on the window while the
 * content sits there; it turns a "Cancel" parameter into the CancelButtonClicked event. Cleanup
 * clears both toast covers before the base class cleans up.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Runtime.CompilerServices;
using Microsoft.Web.WebView2.Wpf;
using RoomsHost.Utils;
using RoomsHost.Common.Managers;
using RoomsHost.Utils.Logger;
using RoomsHost.I18N;
using RoomsHost.Views.Bases;

namespace RoomsHost.UserControls
{
    /// <summary>
    /// Declares the named parts the template is expected to supply. The update methods null-check
    /// the cancel button, body cover and container before use, so those updates are skipped for a
    /// missing part.
    /// </summary>
    [TemplatePart(Name = TitleControlTemplateName, Type = typeof(Control))]
    [TemplatePart(Name = BodyControlTemplateName, Type = typeof(Control))]
    [TemplatePart(Name = CancelButtonTemplateName, Type = typeof(Button))]
    [TemplatePart(Name = CoverGridBodyTemplateName, Type = typeof(ContentControl))]
    [TemplatePart(Name = CoverGridMainTemplateName, Type = typeof(ContentControl))]
    [TemplatePart(Name = MoveableContainerName, Type = typeof(MoveableContainer))]
    public class TouchContainerPanel : RoomsUserControl, MoveableContainer.ITransContent
    {
        private const string TitleControlTemplateName = "PART_TitleControl";

        private const string BodyControlTemplateName = "PART_BodyControl";

        private const string CancelButtonTemplateName = "PART_CancelButton";

        private const string CoverGridBodyTemplateName = "PART_CoverGridBody";

        private const string CoverGridMainTemplateName = "PART_CoverGridMain";

        private const string MoveableContainerName = "PART_MoveableContainer";

        private Button _cancelButton;
        private ContentControl _coverGridBody;
        private ContentControl _coverGridMain;
        private MoveableContainer _moveableContainer;
        private CommandBinding _commandBinding;

        private MutualContainerManager _mainToastManager;
        private MutualContainerManager _bodyToastManager;

        /// <summary>
        /// The owner type is Window. The command is handled through _commandBinding, which is added
        /// to the panel and, while the content sits in a MoveableWindow, to that window too, so the
        /// command is found when raised inside either.
        /// </summary>
        public static readonly RoutedCommand ExecuteCommand = new RoutedCommand("TouchContainerPanelCommand", typeof(Window));


        /// <summary>
        /// A change to either size recomputes the body cover size. Both default to 0, so the cover
        /// is 0 by 0 until they are set.
        /// </summary>
        public static readonly DependencyProperty PanelWidthProperty =
            DependencyProperty.Register(nameof(PanelWidth), typeof(double), typeof(TouchContainerPanel), new UIPropertyMetadata(SizeChanged));
        public static readonly DependencyProperty PanelHeightProperty =
            DependencyProperty.Register(nameof(PanelHeight), typeof(double), typeof(TouchContainerPanel), new UIPropertyMetadata(SizeChanged));
        /// <summary>
        /// Defaults to false, so the cancel button stays collapsed until this is set to true.
        /// </summary>
        public static readonly DependencyProperty ShowCancelButtonProperty =
            DependencyProperty.Register(nameof(ShowCancelButton), typeof(bool), typeof(TouchContainerPanel), new UIPropertyMetadata(ShowCancelChanged));
        /// <summary>
        /// The change callback does nothing; the value is read only when parts are resolved and is
        /// then copied to the container.
        /// </summary>
        public static readonly DependencyProperty ShowInNewWindowProperty =
            DependencyProperty.Register(nameof(ShowInNewWindow), typeof(bool), typeof(TouchContainerPanel), new PropertyMetadata(false, (s,e) => { }));
        /// <summary>
        /// Defaults to true. It is passed to the container only in OnApplyTemplate and
        /// OnTransContentToWindow, not from a change callback.
        /// </summary>
        public static readonly DependencyProperty IsMoveableProperty =
            DependencyProperty.Register(nameof(IsMoveable), typeof(bool), typeof(TouchContainerPanel), new PropertyMetadata(true));

        public static readonly DependencyProperty TitleControlProperty = DependencyProperty.Register(nameof(TitleControl), typeof(FrameworkElement), typeof(TouchContainerPanel), new PropertyMetadata(null));
        public static readonly DependencyProperty BodyControlProperty = DependencyProperty.Register(nameof(BodyControl), typeof(FrameworkElement), typeof(TouchContainerPanel), new PropertyMetadata(null));

        static TouchContainerPanel()
        {
            // Makes the control look up a default style keyed by its own type instead of by the
            // base class.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TouchContainerPanel), new FrameworkPropertyMetadata(typeof(TouchContainerPanel)));
        }

        /// <summary>
        /// Runs when the content moves into a MoveableWindow. It adds the panel's command binding
        /// to the window so the Cancel command is handled there, then resolves every part again
        /// from frameworkElement. It also builds new toast managers over the grids found there, so
        /// later show and clear calls act on those grids. It relies on OnApplyTemplate having
        /// already created _commandBinding.
        /// </summary>
        public void OnTransContentToWindow(FrameworkElement frameworkElement, MoveableWindow moveableWindow)
        {
            moveableWindow.CommandBindings.Add(_commandBinding);

            _cancelButton = frameworkElement.GetVisualChild<Button>(CancelButtonTemplateName);
            _coverGridBody = frameworkElement.GetVisualChild<ContentControl>(CoverGridBodyTemplateName);
            _coverGridMain = frameworkElement.GetVisualChild<ContentControl>(CoverGridMainTemplateName);
            _moveableContainer = frameworkElement.GetVisualChild<MoveableContainer>(MoveableContainerName);

            if (_moveableContainer != null)
            {
                _moveableContainer.ShowInNewWindow = ShowInNewWindow;
                _moveableContainer.Enabled = IsMoveable;
            }

            _mainToastManager = new MutualContainerManager(_coverGridMain);
            _bodyToastManager = new MutualContainerManager(_coverGridBody);

            UpdateCancelVisible();
            UpdateButtonText();
            UpdateCoverSize();
        }

        /// <summary>
        /// Undoes only the window binding added in OnTransContentToWindow; the panel's own binding
        /// stays in place.
        /// </summary>
        public void OnWindowClean(FrameworkElement frameworkElement, MoveableWindow moveableWindow)
        {
            moveableWindow.CommandBindings.Remove(_commandBinding);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The binding is kept in a field so that the same instance can later be added to and
            // removed from a MoveableWindow.
            _commandBinding = new CommandBinding(ExecuteCommand, OnExecuteCommand);
            this.CommandBindings.Add(_commandBinding);

            _cancelButton = this.GetTemplateChild(CancelButtonTemplateName) as Button;
            _coverGridBody = this.GetTemplateChild(CoverGridBodyTemplateName) as ContentControl;
            _coverGridMain = this.GetTemplateChild(CoverGridMainTemplateName) as ContentControl;
            _moveableContainer = this.GetTemplateChild(MoveableContainerName) as MoveableContainer;

            // Each manager wraps one cover grid. ShowMainToast and ShowBodyToast need these to be
            // set, while the clear methods accept them being null.
            _mainToastManager = new MutualContainerManager(_coverGridMain);
            _bodyToastManager = new MutualContainerManager(_coverGridBody);

            if (_moveableContainer != null)
            {
                _moveableContainer.ShowInNewWindow = ShowInNewWindow;
                _moveableContainer.Enabled = IsMoveable;
            }

            // Applies the current property values to the newly found parts, because property
            // changes made before this point had no parts to update.
            UpdateCancelVisible();
            UpdateButtonText();
            UpdateCoverSize();
        }

        public double PanelWidth
        {
            get => (double)GetValue(PanelWidthProperty);
            set => SetValue(PanelWidthProperty, value);
        }

        public double PanelHeight
        {
            get { return (double)GetValue(PanelHeightProperty); }
            set { SetValue(PanelHeightProperty, value); }
        }

        public bool ShowCancelButton
        {
            get => (bool)GetValue(ShowCancelButtonProperty);
            set => SetValue(ShowCancelButtonProperty, value);
        }
        private static void ShowCancelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TouchContainerPanel)d).UpdateCancelVisible();
        }
        /// <summary>
        /// Also runs from the property callback, which can fire before the template is applied; the
        /// null check covers that case.
        /// </summary>
        private void UpdateCancelVisible()
        {
            if (_cancelButton == null)
            {
                return;
            }

            _cancelButton.Visibility = ShowCancelButton ? Visibility.Visible : Visibility.Collapsed;
        }

        private static void SizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TouchContainerPanel)d).UpdateCoverSize();
        }

        /// <summary>
        /// The cover fills the panel less 72 units of height; a PanelHeight of 400 gives a cover of
        /// 400 by 328. A PanelHeight below 72 gives a height of 0.
        /// </summary>
        public void UpdateCoverSize()
        {
            if (_coverGridBody == null)
            {
                return;
            }

            _coverGridBody.Width = PanelWidth;
            _coverGridBody.Height = Math.Max(0d, PanelHeight - 72d);
        }

        public bool ShowInNewWindow
        {
            get { return (bool)GetValue(ShowInNewWindowProperty); }
            set { SetValue(ShowInNewWindowProperty, value); }
        }

        public bool IsMoveable
        {
            get => (bool)GetValue(IsMoveableProperty);
            set
            {
                SetValue(IsMoveableProperty, value);
            }
        }

        /// <summary>
        /// Logs the caller at the start and end of the change. With no container resolved, it logs
        /// that fact and returns without changing anything.
        /// </summary>
        private void UpdateMoveable(bool isMoveable, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            var caller = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo($"Caller={caller},Start");
            if (_moveableContainer == null)
            {
                Log.Instance.Info($"{this.KeyWord},Caller={caller},_moveableContainer == null,Return");
                return;
            }

            _moveableContainer.Enabled = isMoveable;
            LogInfo($"Caller={caller},End");
        }
        /// <summary>
        /// Kept in a field so the key persists: UpdateButtonText applies it again whenever the
        /// parts are resolved again.
        /// </summary>
        private I18NKeys buttonText = I18NKeys.TouchContainerPanelCancel;
        public void SetButtonText(I18NKeys text)
        {
            buttonText = text;
            UpdateButtonText();
        }

        /// <summary>
        /// Can be called again to reapply the stored key. It does nothing until the cancel button
        /// has been found.
        /// </summary>
        public void UpdateButtonText()
        {
            if (_cancelButton == null)
            {
                return;
            }

            // Sets the button's Content through the I18NKeys BindingExpression extension with a
            // Content selector, rather than by assigning a fixed string.
            buttonText.BindingExpression(_cancelButton, x => x.Content);
        }

        public FrameworkElement TitleControl
        {
            get => (FrameworkElement)GetValue(TitleControlProperty);
            set => SetValue(TitleControlProperty, value);
        }

        public FrameworkElement BodyControl
        {
            get => (FrameworkElement)GetValue(BodyControlProperty);
            set => SetValue(BodyControlProperty, value);
        }

        public event EventHandler CancelButtonClicked;

        /// <summary>
        /// Only a parameter whose text is "Cancel" raises CancelButtonClicked, with null event
        /// args; any other parameter is ignored.
        /// </summary>
        private void OnExecuteCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter.ToString() == "Cancel")
            {
                CancelButtonClicked?.Invoke(this, null);
            }
        }

        /// <summary>
        /// The show methods need OnApplyTemplate to have run first; before that the managers are
        /// null and the clear methods do nothing.
        /// </summary>
        public void ShowBodyToast(LogTransInfo logTransInfo, RoomsUserControl element)
        {
            _bodyToastManager.ShowContent(logTransInfo, element);
        }

        public void ClearBodyToast(LogTransInfo logTransInfo)
        {
            _bodyToastManager?.ClearContent(logTransInfo);
        }

        public void ShowMainToast(LogTransInfo logTransInfo, RoomsUserControl element)
        {
            _mainToastManager.ShowContent(logTransInfo, element);
        }

        public void ClearMainToast(LogTransInfo logTransInfo)
        {
            _mainToastManager?.ClearContent(logTransInfo);
        }

        /// <summary>
        /// Does nothing when no container part was found.
        /// </summary>
        public void ResetLocation()
        {
            if (_moveableContainer == null)
            {
                return;
            }

            _moveableContainer.ResetPosition();
        }

        #region InitializabCleanable
        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
        }

        /// <summary>
        /// Both toasts are cleared before base cleanup. The null-conditional clears make this a
        /// no-op for a panel whose template was never applied.
        /// </summary>
        protected override void OnClean(LogTransInfo logTransInfo)
        {
            this.ClearBodyToast(logTransInfo);
            this.ClearMainToast(logTransInfo);
            base.OnClean(logTransInfo);
        }
        #endregion InitializabCleanable
    }
}
