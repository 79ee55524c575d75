/*
 * Evaluates a WPF MarkupExtension in code against a DependencyObject and stores the result on a
 * pooled attached property, so Value reads it back through the property system. The constructor
 * reuses a shared property with no local value on this object, or registers a new one. It then
 * calls ProvideValue with a minimal provider naming that object and property as the target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Markup;

namespace RoomsHost.I18N;

public class MarkupReader
{
    /// <summary>
    /// Helper properties shared by all objects; a property may carry a value on many objects at once.
    /// </summary>
    private static readonly List<DependencyProperty> sharedProperties = [];
    private readonly DependencyObject dependencyObject;
    private readonly DependencyProperty dependencyProperty;

    public MarkupReader(DependencyObject dependencyObject, MarkupExtension markup)
    {
        this.dependencyObject = dependencyObject;

        lock (sharedProperties)
        {
            // A property is free when this object has no local value on it, so two readers on one
            // object get different properties. Properties are never removed, so the pool grows to
            // the largest number of readers ever made on a single object.
            dependencyProperty = sharedProperties.FirstOrDefault(p => this.dependencyObject.ReadLocalValue(p) == DependencyProperty.UnsetValue);
            if (dependencyProperty == null)
            {
                dependencyProperty = DependencyProperty.RegisterAttached($"{dependencyObject.GetType().Name}{Guid.NewGuid()}", typeof(object), dependencyObject.GetType(), new PropertyMetadata());
                sharedProperties.Add(dependencyProperty);
            }
        }

        var value = markup.ProvideValue(new ServiceProvider(dependencyObject, dependencyProperty));
        dependencyObject.SetValue(dependencyProperty, value);
    }

    public object? Value => dependencyObject.GetValue(dependencyProperty);

    private class ServiceProvider : IServiceProvider, IProvideValueTarget
    {
        public object? TargetObject { get; }

        public object? TargetProperty { get; }

        public ServiceProvider(object? targetObject, object? targetProperty)
        {
            this.TargetObject = targetObject;
            this.TargetProperty = targetProperty;
        }

        public object? GetService(Type? serviceType)
        {
            // Answers only for service types this class implements, such as IProvideValueTarget;
            // any other request, or null, yields null.
            if (serviceType == null || !serviceType.IsInstanceOfType(this))
            {
                return null;
            }

            return this;
        }
    }
}
