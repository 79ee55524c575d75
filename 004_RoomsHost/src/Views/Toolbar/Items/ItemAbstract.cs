/*
 * Base class for toolbar items. Each item keeps a view model, binds its IsEnabled and IsLocked
 * dependency properties to paths on that view model, and turns dependency-property changes into
 * PropertyChanged events for bindings that use INotifyPropertyChanged. Setting ViewModel rebuilds
 * the bindings through OnViewModelChanged. Loaded runs the FirstLoaded hook once per item.
 * LoadDefaultValues wraps the OnLoadDefaultValues hook in start and end log lines. Subclasses
 * supply the DataTemplate and the binding names.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.ComponentModel;
using System.Windows.Data;
using RoomsHost.Utils;
using System;
using Logger = RoomsHost.Utils.Logger;

namespace RoomsHost.Views.Toolbar.Items;
public abstract class ItemAbstract : DependencyObject, INotifyPropertyChanged, IDisposable
{
    /// <summary>
    /// Set to true once the first Loaded call has finished, so later calls return before touching
    /// Owner or FirstLoaded.
    /// </summary>
    private bool loaded;
    private int _index;
    private object _viewModel;

    /// <summary>
    /// Fixed in the constructor, so KeyWord stays the same for the item's whole life and its log
    /// lines can be matched up.
    /// </summary>
    public readonly int HashCode;
    public readonly string TypeName = string.Empty;

    public event PropertyChangedEventHandler PropertyChanged;

    public abstract DataTemplate CreateDataTemplate();

    /// <summary>
    /// Tag put in front of every log line from this item. For example, type ItemEndCall with hash
    /// 1234 gives "ItemEndCall&lt;1234&gt;".
    /// </summary>
    public string KeyWord { get { return $"{TypeName}<{HashCode}>"; } }

    public int Index => _index;
    /// <summary>
    /// Built from the current state each time it is read. For a disabled, locked ItemEndCall it
    /// gives "AutomationId_ItemEndCall_Disabled_Locked".
    /// </summary>
    public virtual string AutomationId => "AutomationId_" + TypeName + (IsEnabled ? "" : "_Disabled") + (IsLocked ? "_Locked" : "");

    public bool IsVisibled { get => (bool)GetValue(IsVisibledProperty); set => SetValue(IsVisibledProperty, value); }
    /// <summary>
    /// Defaults to true. WPF calls the callback only when the value really changes, and the
    /// callback passes that change on as PropertyChanged.
    /// </summary>
    public static readonly DependencyProperty IsVisibledProperty =
        DependencyProperty.Register(nameof(IsVisibled), typeof(bool), typeof(ItemAbstract), new PropertyMetadata(true, (s, e) =>
        {
            if (s is ItemAbstract item)
            {
                item.OnPropertyChanged(nameof(IsVisibled));
            }
        }));

    public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty); set => SetValue(IsEnabledProperty, value); }
    /// <summary>
    /// AutomationId is read from IsEnabled, so a change here also raises AutomationId; otherwise
    /// bound automation ids would keep the old text.
    /// </summary>
    public static readonly DependencyProperty IsEnabledProperty =
        DependencyProperty.Register(nameof(IsEnabled), typeof(bool), typeof(ItemAbstract), new PropertyMetadata(true, (s, e) =>
        {
            if (s is ItemAbstract item)
            {
                item.OnPropertyChanged(nameof(IsEnabled));
                item.OnPropertyChanged(nameof(AutomationId));
            }
        }));

    /// <summary>
    /// Path on the view model that drives IsEnabled. If it is null or blank, no binding is made and
    /// IsEnabled goes back to its default of true.
    /// </summary>
    public virtual string IsEnabledBindingName { get; }

    public bool IsLocked { get => (bool)GetValue(IsLockedProperty); set => SetValue(IsLockedProperty, value); }
    /// <summary>
    /// Defaults to false and, like IsEnabled, also raises AutomationId because the id ends in
    /// "_Locked" while this is true.
    /// </summary>
    public static readonly DependencyProperty IsLockedProperty =
        DependencyProperty.Register(nameof(IsLocked), typeof(bool), typeof(ItemAbstract), new PropertyMetadata(false, (s, e) =>
        {
            if (s is ItemAbstract item)
            {
                item.OnPropertyChanged(nameof(IsLocked));
                item.OnPropertyChanged(nameof(AutomationId));
            }
        }));

    public virtual string IsLockedBindingName { get; }

    /// <summary>
    /// Set by the first Loaded call only. It is null until then.
    /// </summary>
    protected FrameworkElement Owner { get; private set; }

    public object ViewModel
    {
        get => _viewModel; set
        {
            // Every assignment runs OnViewModelChanged, even when the same object is assigned
            // again, so the bindings are rebuilt each time.
            _viewModel = value; OnViewModelChanged();
        }
    }

    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Stores the value and always raises PropertyChanged, even if newValue equals the old value;
    /// it does no equality check.
    /// </summary>
    protected void OnPropertyChanged<T>(ref T propertyValue, T newValue, [CallerMemberName] string propertyName = null)
    {
        propertyValue = newValue;
        OnPropertyChanged(propertyName);
    }

    public ItemAbstract(int index)
    {
        // GetType gives the runtime type, so this holds the concrete subclass name and not
        // "ItemAbstract".
        TypeName = GetType().Name;
        HashCode = GetHashCode();
        _index = index;
    }

    /// <summary>
    /// The caller attributes are passed on to the logger, so the log records the subclass method
    /// that called LogError and not this helper.
    /// </summary>
    protected void LogError(string message, [CallerMemberName] string callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1)
    {
        string log = KeyWord + "," + message;
        Logger.Log.Instance.Error(log, callerMemberName, callerFilePath, callerLineNumber);
    }

    protected void LogInfo(string message, [CallerMemberName] string callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1)
    {
        string log = KeyWord + "," + message;
        Logger.Log.Instance.Info(log, callerMemberName, callerFilePath, callerLineNumber);
    }
    protected void LogWarn(string message, [CallerMemberName] string callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = -1)
    {
        string log = KeyWord + "," + message;
        Logger.Log.Instance.Warn(log, callerMemberName, callerFilePath, callerLineNumber);
    }

    protected virtual void OnViewModelChanged()
    {
        // If there is no view model or no path, the binding and any local value are both cleared,
        // so IsEnabled falls back to its default of true.
        if(ViewModel == null || string.IsNullOrWhiteSpace(IsEnabledBindingName))
        {
            BindingOperations.ClearBinding(this, IsEnabledProperty);
            ClearValue(IsEnabledProperty);
        }
        else
        {
            // Binds by path on the view model itself and not on the DataContext, so the source
            // follows this item's ViewModel.
            Binding binding = new(IsEnabledBindingName)
            {
                Source = ViewModel
            };
            BindingOperations.SetBinding(this, IsEnabledProperty, binding);
        }

        // Same handling as IsEnabled. Here the fallback is the default of false. The early return
        // skips making a binding.
        if (ViewModel == null || string.IsNullOrWhiteSpace(IsLockedBindingName))
        {
            BindingOperations.ClearBinding(this, IsLockedProperty);
            ClearValue(IsLockedProperty);
            return;
        }

        Binding binding2 = new(IsLockedBindingName)
        {
            Source = ViewModel
        };
        BindingOperations.SetBinding(this, IsLockedProperty, binding2);
    }

    public virtual void Dispose()
    {
    }

    ~ItemAbstract()
    {
    }

    /// <summary>
    /// Only the first call stores owner and runs FirstLoaded. Later calls with other owners are
    /// ignored.
    /// </summary>
    public void Loaded(FrameworkElement owner)
    {
        if (loaded)
        {
            return;
        }
        Owner = owner;
        FirstLoaded(owner);
        // Set after FirstLoaded returns, so a subclass hook still sees the item as not yet loaded.
        loaded = true;
    }

    protected virtual void FirstLoaded(FrameworkElement owner)
    {
    }

    public void LoadDefaultValues()
    {
        LogInfo("Start");
        OnLoadDefaultValues();
        LogInfo("End");
    }

    protected virtual void OnLoadDefaultValues()
    {

    }
};
