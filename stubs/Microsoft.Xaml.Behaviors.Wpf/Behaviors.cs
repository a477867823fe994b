// Plain stand-in for the Microsoft.Xaml.Behaviors.Wpf package (not served): only what this
// repository uses (005 DragBehavior, DropBehavior, RelayedCommandBindingsBehavior derive from
// Behavior<T>) plus the attach mechanism they need to run: Interaction.GetBehaviors, the behavior
// collection and the xmlns the package's XAML schema URL maps to. No triggers or actions.
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media.Animation;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/xaml/behaviors", "Microsoft.Xaml.Behaviors")]

namespace Microsoft.Xaml.Behaviors;

/// <summary>
/// Logic attached to one element. Being a Freezable, it takes the element's inheritance context
/// once in its collection, so bindings on its dependency properties see the element's DataContext.
/// </summary>
public abstract class Behavior : Animatable
{
    private readonly Type _associatedType;
    private DependencyObject _associatedObject;

    internal Behavior(Type associatedType)
    {
        _associatedType = associatedType;
    }

    protected DependencyObject AssociatedObject => _associatedObject;

    public void Attach(DependencyObject dependencyObject)
    {
        if (dependencyObject == _associatedObject)
            return;
        if (_associatedObject != null)
            throw new InvalidOperationException("This behavior is already attached to another object.");
        if (dependencyObject != null && !_associatedType.IsInstanceOfType(dependencyObject))
            throw new InvalidOperationException($"This behavior can only be attached to a {_associatedType.Name}.");

        _associatedObject = dependencyObject;
        OnAttached();
    }

    public void Detach()
    {
        if (_associatedObject == null)
            return;
        OnDetaching();
        _associatedObject = null;
    }

    protected virtual void OnAttached()
    {
    }

    protected virtual void OnDetaching()
    {
    }

    protected override Freezable CreateInstanceCore()
    {
        return (Freezable)Activator.CreateInstance(GetType());
    }
}

public abstract class Behavior<T> : Behavior where T : DependencyObject
{
    protected Behavior() : base(typeof(T))
    {
    }

    protected new T AssociatedObject => (T)base.AssociatedObject;
}

/// <summary>
/// The behaviors of one element: each is attached to it when added and detached when removed.
/// </summary>
public sealed class BehaviorCollection : FreezableCollection<Behavior>
{
    private readonly List<Behavior> _attached = new();
    private DependencyObject _associatedObject;

    internal BehaviorCollection()
    {
        ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
    }

    internal void Attach(DependencyObject dependencyObject)
    {
        _associatedObject = dependencyObject;
        foreach (var behavior in this)
            AttachItem(behavior);
    }

    internal void Detach()
    {
        foreach (var behavior in _attached)
            behavior.Detach();
        _attached.Clear();
        _associatedObject = null;
    }

    private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        if (e.Action == NotifyCollectionChangedAction.Reset)
        {
            // A reset gives no old items: detach what was attached, then attach what is there now.
            foreach (var behavior in _attached)
                behavior.Detach();
            _attached.Clear();
            foreach (var behavior in this)
                AttachItem(behavior);
            return;
        }

        if (e.OldItems != null)
            foreach (Behavior behavior in e.OldItems)
            {
                behavior.Detach();
                _attached.Remove(behavior);
            }

        if (e.NewItems != null)
            foreach (Behavior behavior in e.NewItems)
                AttachItem(behavior);
    }

    private void AttachItem(Behavior behavior)
    {
        if (_associatedObject == null)
            return;
        behavior.Attach(_associatedObject);
        _attached.Add(behavior);
    }

    protected override Freezable CreateInstanceCore()
    {
        return new BehaviorCollection();
    }
}

public static class Interaction
{
    // Registered under another name than "Behaviors" so XAML goes through GetBehaviors and adds
    // to the element's own collection instead of setting a new one.
    private static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
        "ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null, OnBehaviorsChanged));

    public static BehaviorCollection GetBehaviors(DependencyObject obj)
    {
        var behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
        if (behaviors == null)
        {
            behaviors = new BehaviorCollection();
            obj.SetValue(BehaviorsProperty, behaviors);
        }
        return behaviors;
    }

    private static void OnBehaviorsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
    {
        (args.OldValue as BehaviorCollection)?.Detach();
        (args.NewValue as BehaviorCollection)?.Attach(obj);
    }
}
