// Stands in for the native meeting core, which cannot be had: one object of this kind plays each
// native object that the bridge (DranoNex) reaches through an interface.
using System.Collections;
using System.Collections.Concurrent;
using System.Reflection;

namespace NativeCore;

/// <summary>
/// A native object seen through one interface. It keeps what is set through it (setX, properties,
/// sinks, delegates, event handlers) and gives it back (getX/isX, properties); a value set through
/// setX that changes is reported to the sinks' onXUpdated/onXChanged. Anything else answers an
/// empty value: "", empty collections, zero, or a child object for interfaces it hands out.
/// A behaviour for one interface derives from this class, is marked with
/// <see cref="NativeBehaviourAttribute"/> and declares the interface methods it answers itself
/// (same name and parameters); the others fall back to the rules above.
/// </summary>
internal class NativeObject : DispatchProxy
{
    private static readonly ConcurrentDictionary<(Type, MethodInfo), MethodInfo> s_own = new();
    private static readonly List<WeakReference<NativeObject>> s_live = new();

    private readonly object _lock = new();
    private readonly Dictionary<string, object> _values = new(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<string, Delegate> _events = new();
    private readonly Dictionary<string, object> _children = new();
    private readonly List<object> _sinks = new();

    public NativeObject()
    {
        lock (s_live)
        {
            s_live.RemoveAll(r => !r.TryGetTarget(out _));
            s_live.Add(new WeakReference<NativeObject>(this));
        }
    }

    internal Type Interface { get; set; }

    protected sealed override object Invoke(MethodInfo method, object[] args)
    {
        args ??= Array.Empty<object>();
        MethodInfo own = s_own.GetOrAdd((GetType(), method), k => OwnMethod(k.Item1, k.Item2));
        return own != null ? own.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null) : Call(method, args);
    }

    /// <summary>The behaviour's own method for an interface method, if it declares one.</summary>
    private static MethodInfo OwnMethod(Type proxyType, MethodInfo method)
    {
        Type[] parameters = method.GetParameters().Select(p => p.ParameterType).ToArray();
        for (Type t = proxyType.BaseType; t != typeof(NativeObject); t = t.BaseType)
        {
            MethodInfo own = t.GetMethod(method.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, parameters);
            if (own != null && method.ReturnType.IsAssignableFrom(own.ReturnType))
                return own;
        }
        return null;
    }

    private object Call(MethodInfo method, object[] args)
    {
        string name = method.Name;
        if (method.IsSpecialName)
        {
            string member = name.Substring(name.IndexOf('_') + 1);
            switch (name.Substring(0, name.IndexOf('_')))
            {
                case "add": AddHandler(member, (Delegate)args[0]); return null;
                case "remove": RemoveHandler(member, (Delegate)args[0]); return null;
                case "set": Set(member, args[^1]); return null;
                case "get": return Get(member, method.ReturnType);
            }
        }
        switch (name)
        {
            case "addSink":
                lock (_lock) { if (args[0] != null && !_sinks.Contains(args[0])) _sinks.Add(args[0]); }
                return null;
            case "removeSink":
                lock (_lock) { _sinks.Remove(args[0]); }
                return null;
            case "setDelegate":
                lock (_lock) { _sinks.Clear(); if (args[0] != null) _sinks.Add(args[0]); }
                return null;
        }
        if (name.StartsWith("set") && name.Length > 3 && args.Length == 1)
        {
            Keep(name.Substring(3), args[0]);
            return method.ReturnType == typeof(void) ? null : EmptyValue(method);
        }
        if (name.StartsWith("set") && name.Length > 3 && args.Length > 0)
        {
            Set(Key(name.Substring(3), args[..^1]), args[^1]);
            return method.ReturnType == typeof(void) ? null : EmptyValue(method);
        }
        string stem = name.StartsWith("get") ? name.Substring(3) : name.StartsWith("is") ? name.Substring(2) : null;
        if (stem != null && TryGet(Key(stem, args), out object kept))
            return kept;
        return EmptyValue(method, args);
    }

    /// <summary>The sinks or delegates registered on this object, in order.</summary>
    internal List<T> Sinks<T>()
    {
        lock (_lock) { return _sinks.OfType<T>().ToList(); }
    }

    /// <summary>Calls each sink or delegate of type T registered on this object.</summary>
    internal void Notify<T>(Action<T> call) => Sinks<T>().ForEach(call);

    /// <summary>Calls each sink or delegate of type T registered on any live native object.</summary>
    internal static void Broadcast<T>(Action<T> call)
    {
        List<NativeObject> live;
        lock (s_live) { live = s_live.Select(r => r.TryGetTarget(out NativeObject o) ? o : null).Where(o => o != null).ToList(); }
        live.SelectMany(o => o.Sinks<T>()).Distinct().ToList().ForEach(call);
    }

    /// <summary>The live native objects of the behaviour T.</summary>
    internal static List<T> Live<T>() where T : NativeObject
    {
        lock (s_live) { return s_live.Select(r => r.TryGetTarget(out NativeObject o) ? o as T : null).Where(o => o != null).ToList(); }
    }

    /// <summary>
    /// Keeps a value as setX does and, when it changes, reports it to the sinks that have
    /// onXUpdated, onXChanged or onXUpdate taking it.
    /// </summary>
    internal void Keep(string key, object value)
    {
        bool changed;
        lock (_lock)
        {
            changed = !_values.TryGetValue(key, out object old) ? value != null && !value.Equals(EmptyOf(value.GetType())) : !Equals(old, value);
            _values[key] = value;
        }
        if (!changed)
            return;
        foreach (object sink in Sinks<object>())
        {
            MethodInfo report = new[] { "Updated", "Changed", "Update" }
                .Select(suffix => sink.GetType().GetMethod("on" + key + suffix))
                .FirstOrDefault(m => m != null && m.GetParameters().Length == 1 && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
            report?.Invoke(sink, BindingFlags.DoNotWrapExceptions, null, new[] { value }, null);
        }
    }

    protected void Set(string key, object value)
    {
        lock (_lock) { _values[key] = value; }
    }

    internal bool TryGet(string key, out object value)
    {
        lock (_lock) { return _values.TryGetValue(key, out value); }
    }

    /// <summary>A native object behind T that answers getX/isX from the given values.</summary>
    internal static T Make<T>(params (string Key, object Value)[] values) where T : class
    {
        var made = (NativeObject)Core.Create(typeof(T));
        foreach ((string key, object value) in values)
            made.Set(key, value);
        return (T)(object)made;
    }

    /// <summary>The value kept under key, or T's default.</summary>
    internal T Kept<T>(string key) => TryGet(key, out object value) && value is T t ? t : default;

    private object Get(string key, Type type) => TryGet(key, out object value) ? value : EmptyOf(type);

    private void AddHandler(string eventName, Delegate handler)
    {
        lock (_lock) { _events[eventName] = Delegate.Combine(_events.GetValueOrDefault(eventName), handler); }
    }

    private void RemoveHandler(string eventName, Delegate handler)
    {
        lock (_lock) { _events[eventName] = Delegate.Remove(_events.GetValueOrDefault(eventName), handler); }
    }

    private bool HasMethod(string name)
        => Interface != null && Interface.GetInterfaces().Append(Interface).Any(i => i.GetMethods().Any(m => m.Name == name));

    private static string Key(string stem, object[] args)
        => args.Length == 0 ? stem : stem + "(" + string.Join(",", args) + ")";

    /// <summary>
    /// What a call answers when nothing was kept for it. An interface the object hands out is a
    /// child object: a new one for create*, the same one again otherwise; an interface that has a
    /// matching setter (a provider the host registers) stays null until it is set.
    /// </summary>
    private object EmptyValue(MethodInfo method, object[] args = null)
    {
        Type type = method.ReturnType;
        if (type.IsInterface && !typeof(IEnumerable).IsAssignableFrom(type))
        {
            string stem = method.Name.StartsWith("get") ? method.Name.Substring(3) : null;
            if (stem != null && HasMethod("set" + stem))
                return null;
            if (method.Name.StartsWith("create"))
                return Core.Create(type);
            lock (_lock)
            {
                string key = Key(method.Name, args ?? Array.Empty<object>());
                if (!_children.TryGetValue(key, out object child))
                    _children[key] = child = Core.Create(type);
                return child;
            }
        }
        return EmptyOf(type);
    }

    internal static object EmptyOf(Type type)
    {
        if (type == typeof(void) || type == typeof(object) || typeof(Delegate).IsAssignableFrom(type))
            return null;
        if (type == typeof(string))
            return string.Empty;
        if (type.IsValueType)
            return Activator.CreateInstance(type);
        if (type.IsArray)
            return Array.CreateInstance(type.GetElementType(), 0);
        if (type.IsInterface && type.IsGenericType && typeof(IEnumerable).IsAssignableFrom(type))
        {
            Type[] arguments = type.GetGenericArguments();
            Type concrete = arguments.Length == 2 ? typeof(Dictionary<,>) : typeof(List<>);
            return Activator.CreateInstance(concrete.MakeGenericType(arguments));
        }
        if (type.IsInterface)
            return Core.Create(type);
        bool isCollection = typeof(IEnumerable).IsAssignableFrom(type);
        bool isData = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).All(m => m.IsSpecialName);
        if ((isCollection || isData) && type.GetConstructor(Type.EmptyTypes) != null)
            return Activator.CreateInstance(type);
        return null;
    }
}

/// <summary>Marks a <see cref="NativeObject"/> subclass as the behaviour of one interface.</summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
internal sealed class NativeBehaviourAttribute : Attribute
{
    public NativeBehaviourAttribute(Type interfaceType) => InterfaceType = interfaceType;

    public Type InterfaceType { get; }
}
