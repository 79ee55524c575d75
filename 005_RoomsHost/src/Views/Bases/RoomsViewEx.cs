/*
 * Hosts one content element and drives the lifecycle of the lifecycle views inside it.
 * Construction records the short names of both type parameters for KeyWord and hands the parent
 * and argument arrays to InitMultipleView; the explicit interface properties keep these in private
 * fields. Initialize initializes the existing content and sets autoInit, after which SetContent
 * initializes each new tree itself. RemoveContent cleans the tree before detaching it, and Clean
 * delegates to the interface Dispose.
 */
using System;
using System.Windows;
using RoomsHost.Common.Interfaces;
using RoomsHost.UserControls.Base;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Views.Bases;


public class RoomsViewEx<TView, TViewTouch> : RoomsUserControlBase, IRoomsViewLifecycle, IRoomsBase, IRoomsMultipleView<TView, TViewTouch>
    where TView : IRoomsViewLifecycle
    where TViewTouch : IRoomsViewLifecycle
{
    UIElement IRoomsMultipleView<TView, TViewTouch>.ParentElement { get { return _parentElement; } set { _parentElement = value; } }
    object[] IRoomsMultipleView<TView, TViewTouch>.NormalViewArgs { get { return _normalViewArgs; } set { _normalViewArgs = value; } }
    object[] IRoomsMultipleView<TView, TViewTouch>.TouchViewArgs { get { return _touchViewArgs; } set { _touchViewArgs = value; } }
    Type IRoomsMultipleView<TView, TViewTouch>.ContentClass { get { return _contentClass; } set { _contentClass = value; } }

    private UIElement _parentElement;
    private object[] _normalViewArgs;
    private object[] _touchViewArgs;
    private Type _contentClass;

    /// <summary>
    /// Stays false until Initialize runs: content set earlier is initialized by Initialize, and
    /// content set later by SetContent, so either order initializes the tree.
    /// </summary>
    private bool autoInit = false;

    /// <summary>
    /// Example: with TView named A and TViewTouch named B, the key starts
    /// RoomsViewEx&lt;A,B&gt;&lt;, then holds HashCode, then DisplayIndex and IsPrimaryWindow after
    /// the dash and the underscore.
    /// </summary>
    public override string KeyWord
        => $"RoomsViewEx<{_typeofTView},{_typeofTViewTouch}><{HashCode}>-{DisplayIndex}_{IsPrimaryWindow}";

    private string _typeofTView = string.Empty;
    private string _typeofTViewTouch = string.Empty;

    public RoomsViewEx(UIElement parentElement, object[]? normalViewArgs = null, object[]? touchViewArgs = null)
    {
        LogTransInfo logTransInfo = new();
        _typeofTView = typeof(TView).Name;
        _typeofTViewTouch = typeof(TViewTouch).Name;

        LogInfo("Start", logTransInfo);

        ((IRoomsMultipleView<TView, TViewTouch>)this).InitMultipleView(logTransInfo, parentElement, normalViewArgs, touchViewArgs);

        LogInfo("End", logTransInfo);
    }

    public bool SetContent(LogTransInfo logTransInfo, FrameworkElement element)
    {
        LogTransInfo transToken = new(logTransInfo);
        LogInfo($"Start,autoInit={autoInit}", transToken);

        if (element is null)
        {
            LogInfo("Return", transToken);
            return false;
        }
        // The walk starts only when the root element itself implements IRoomsViewLifecycle; the
        // callback then calls Initialize, with the shared token, on each visited element that
        // implements it.
        if (autoInit && element is IRoomsViewLifecycle)
        {
            VisualTreeUtil.ExecuteVisualChildRecursive(element, dp => (dp as IRoomsViewLifecycle)?.Initialize(transToken));
        }

        Content = element;
        LogInfo("End", transToken);
        return true;
    }

    public void RemoveContent(LogTransInfo logTransInfo)
    {
        LogTransInfo transToken = new(logTransInfo);
        LogInfo("Start", transToken);

        if (Content is null)
        {
            LogInfo("Return", transToken);
            return;
        }

        // Lifecycle views are cleaned before Content is cleared, while they can still be reached
        // from this control.
        if (Content is IRoomsViewLifecycle)
        {
            FrameworkElement? element = Content as FrameworkElement;
            if (element is not null)
            {
                VisualTreeUtil.ExecuteVisualChildRecursive(element, dp => (dp as IRoomsViewLifecycle)?.Clean(transToken));
            }
        }
        Content = null;
        LogInfo("End", transToken);
    }
    #region IRoomsBase

    public void Initialize(LogTransInfo logTransInfo)
    {
        LogTransInfo transToken = new(logTransInfo);
        LogInfo("Start", transToken);

        if (Content is IRoomsViewLifecycle)
        {
            FrameworkElement? element = Content as FrameworkElement;
            if (element is not null)
            {
                VisualTreeUtil.ExecuteVisualChildRecursive(element, dp => (dp as IRoomsViewLifecycle)?.Initialize(transToken));
            }
        }
        // Set even when there is no content, so the next SetContent initializes its tree.
        autoInit = true;
        LogInfo("End", transToken);
    }

    public void Clean(LogTransInfo logTransInfo)
    {
        LogTransInfo transToken = new(logTransInfo);
        LogInfo("Start", transToken);

        ((IRoomsMultipleView<TView, TViewTouch>)this).Dispose();

        LogInfo("End", transToken);
    }
    #endregion
}
