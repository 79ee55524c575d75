/*
 * Reads, writes and invokes members by name through reflection, including non-public and static
 * ones on the object's runtime type. A lookup that finds nothing gives null or false instead of
 * throwing. Exceptions thrown by the invoked member still reach the caller, wrapped by reflection.
 * RaiseEvent fires an event from outside its class by reading the private delegate field behind a
 * field-like event and invoking each subscriber in turn.
 */
namespace RoomsHost.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    public static class ReflectionUtil
    {
        public static object GetField(object obj, string fieldName)
        {
            // A null obj gives null. Private fields declared on a base class are not found by this
            // lookup.
            var field = obj?.GetType()?.GetField(fieldName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            return field?.GetValue(obj);
        }

        public static object GetProperty(object obj, string propertyName)
        {
            var property = obj?.GetType()?.GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            return property?.GetValue(obj);
        }

        public static object CallMethod(object obj, string methodName, params object[] parameters)
        {
            // No parameter types are given, so GetMethod throws AmbiguousMatchException when
            // several overloads share the name.
            var method = obj?.GetType()?.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke(obj, parameters);
        }

        /// <summary>
        /// Returns (false, null) only when obj is null or no method has that name. A found method
        /// that returns void or null gives (true, null).
        /// </summary>
        public static Tuple<bool, object> SafeCallMethod(object obj, string methodName, params object[] parameters)
        {
            var method = obj?.GetType()?.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return new Tuple<bool, object>(false, null);
            }

            var result = method.Invoke(obj, parameters);
            return new Tuple<bool, object>(true, result);
        }

        public static object CallStaticMethod(Type type, string methodName, params object[] parameters)
        {
            // Only public static methods are searched. A null type or an unknown name gives null.
            var method = type?.GetMethod(methodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod);
            return method?.Invoke(null, parameters);
        }

        // sourceObject'll invoke the eventName event with the parameter array of parameters.
        public static void RaiseEvent(object sourceObject, string eventName, params object[] parameters)
        {
            // Builds the handler arguments with the source object first, so an EventHandler-style
            // event with one EventArgs gets (sender, e). A null parameters array gives the sender
            // alone.
            IEnumerable<object> GetArguments()
            {
                yield return sourceObject;

                if (parameters != null)
                {
                    foreach (var e in parameters)
                    {
                        yield return e;
                    }
                }
            }

            var sourceType = sourceObject.GetType();
            FieldInfo ei = null;

            // Searches the sourceObject's inheritance class to find the eventName with the private field.
            while (sourceType != null)
            {
                // Reflection does not return a base class's private fields, so each base type is
                // searched in turn. The most derived class that declares a field with the name
                // wins.
                ei = sourceType.GetField(eventName, BindingFlags.Instance | BindingFlags.NonPublic);
                if (ei != null)
                {
                    break;
                }

                sourceType = sourceType.BaseType;
            }

            if (ei == null)
            {
                // A name that matches no instance field anywhere in the hierarchy is ignored
                // without error.
                return;
            }

            // Get eventName's value, and if it is not null, invoke it.
            switch (ei.GetValue(sourceObject))
            {
                // A null field, meaning no subscribers, matches no case, and nothing is invoked.
                case MulticastDelegate multicastDelegate:
                    foreach (var handler in multicastDelegate.GetInvocationList())
                    {
                        // Each handler is invoked through its MethodInfo and Target. An exception
                        // from one handler stops the later handlers from running.
                        handler.Method.Invoke(handler.Target, GetArguments().ToArray());
                    }

                    break;
            }
        }

        // Set a property.
        public static bool SetProperty(object obj, string propertyName, object value)
        {
            // Returns false only when obj is null or no property has that name. A property without
            // a setter still reaches SetValue, which throws.
            var property = obj?.GetType()?.GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (property != null)
            {
                property.SetValue(obj, value);
                return true;
            }

            return false;
        }
    }
}
